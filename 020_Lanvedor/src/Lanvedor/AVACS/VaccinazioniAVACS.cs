/*
 * Sends vaccination records from the local database to a remote REST vaccination registry and
 * keeps a per-patient JSON attachment in step with each result. COM callers reach it through
 * IVaccinationService, using entry points such as InvioVaccinazione, CancellaVaccinazione,
 * VerificaStatoInvio, CertificatoVaccinale and GetLotti. The send and delete paths read an XML
 * payload and load the vaccine, patient and user through the adapters. They then hand plain field
 * values to a Core method, which builds the JSON body, adds credential and key headers, posts it
 * and reads the reply, and AggiornaAllegatoVaccinazioni records the outcome. Base URLs and keys
 * come from region properties with fixed fallbacks, and the shared state is the database
 * parameters built in the constructor plus two static code maps.
 */
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Utility;
using MilleExtractor;
using MilleBridge;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using System;
using RestSharp;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Data.Common;
using Beans;
using Millewin.Contract;
using System.Runtime.InteropServices;
using App.Vaccination.Client;
using fYDAiZEilW56RZESu2W;
using DAO.Millewin;
using MilleBridge.Adapter;
using Calsavio.BELVATO;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;


namespace Lanvedor.AVACS
{
    /// <summary>
    /// Registered for COM under the ProgId shown. With ClassInterfaceType.None no class interface
    /// is generated, so COM clients reach the object only through IVaccinationService, its default
    /// interface.
    /// </summary>
    [ProgId("AvacsCom")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IVaccinationService))]
    public class VaccinazioniAVACS : IVaccinationService
    {
        /// <summary>
        /// Builds the connection parameters once from the configured DSN connection string. Every
        /// adapter and raw SQL helper in the class reuses dbConnParams, so it reflects the DSN as
        /// it was when the instance was created.
        /// </summary>
        public VaccinazioniAVACS()
        {
            dbConnParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
        }

        public string InvioVaccinazione(string xml, string username, string password)
        {
            // Reads a region property. When that property is set but does not occur inside a fixed
            // text, a fixed reply comes back without parsing the XML. An empty or missing property
            // lets the call go on. Contains is a substring test, so any value found anywhere in
            // that text passes.
            string kl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(326532561 ^ 326532459), ResourceStrings.pIYcQVl4Z6(-1669712083 ^ -1669711903), ResourceStrings.pIYcQVl4Z6(-1271909027 ^ -38613189 ^ 1233320830));
            if (!string.IsNullOrEmpty(kl) && !ResourceStrings.pIYcQVl4Z6(91894097 << 4 ^ 1470305330).Contains(kl))
                return ResourceStrings.pIYcQVl4Z6(-154109385 ^ -154109067);

            // Malformed XML throws XmlException straight to the COM caller, because this method
            // has no handler.
            XmlDocument docx = new XmlDocument();
            docx.LoadXml(xml);
            // The two vaccine keys arrive as hex text in separate nodes and are turned back into
            // characters by ConvertHexToString. If a node is missing, SelectSingleNode returns
            // null and reading InnerText throws.
            string codiceMw = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-523419656 ^ -523419982)).InnerText);
            string codiceVaccino = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337548796)).InnerText);

            Vaccino vaccino = new VaccinoAdapter(dbConnParams).GetVaccinoByID(codiceMw, codiceVaccino);
            // A stored external id sends the record down the edit path; an empty one sends it down
            // the insert path. Both paths parse the same XML again on their own.
            if (string.IsNullOrEmpty(vaccino.IdEsterno))
                return Inserimento_avacs_20(xml, username, password);
            else
                return Modifica_avacs_20(xml, username, password);
        }

        /// <summary>
        /// Reads a region property and returns false without querying anything when that property
        /// is set but is not contained in a fixed text.
        /// </summary>
        public bool VerificaStatoInvio(string idUser)
        {
            string kl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(-(-1127273425) ^ 1127273323), ResourceStrings.pIYcQVl4Z6(1794338483 ^ 1794337979), ResourceStrings.pIYcQVl4Z6(-876233871 ^ -876234135));
            if (!string.IsNullOrEmpty(kl) && !ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732713793).Contains(kl))
                return false;

            // Loads the user's vaccines, as stored locally, from a fixed start date onward. It
            // then drops every record without a Luogo value, so only records that have a place can
            // count as unsent.
            List<Vaccino> vaccini = new VaccinoAdapter(dbConnParams).GetVaccini(null, IdMwUser.GetIdMw(idUser).IdStr, new DateTime(2022, 9, 1), null, null, TipoEstrazioneVaccino.ComeInMillewin, null);
            vaccini.RemoveAll(vac => !vac.Luogo.HasValue);

            // Only these ten fixed vaccine codes are checked. A vaccine with any other code never
            // triggers the warning.
            List<string> codiciVaccino = new List<string>();
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(1395463453 ^ 1395464009));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(unchecked(-(2112564617)) ^ -2112565225));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-1508157120 ^ -1508156628));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-1821930794 << 2 ^ 1302210848));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-1615418290 << 4 ^ -76888476));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-539217660 << 1 ^ -1078435688));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-504801925 ^ -504801533));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-412499118 ^ -412499512));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816439236));
            codiciVaccino.Add(ResourceStrings.pIYcQVl4Z6(-1410996578 ^ -1410997204));

            // A record counts as unsent when its code is listed, it has no external id, its
            // CodiceCodifa is non-empty and that code has an association in the database. Because
            // && short-circuits, IsVaccinoInviabile, which may run two queries, is called only for
            // records that passed the cheaper tests. FindAll never returns null, so ?.Count
            // behaves as Count.
            if (vaccini.FindAll(v => codiciVaccino.Contains(v.CodiceVaccino) && string.IsNullOrEmpty(v.IdEsterno) && !string.IsNullOrEmpty(v.CodiceCodifa) && IsVaccinoInviabile(v.CodiceCodifa))?.Count > 0)
            {
                // Builds a warning from three fixed paragraphs separated by blank lines and shows
                // it in a topmost box with an exclamation icon, then reports true.
                StringBuilder sb = new StringBuilder(276);
                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(992715370 ^ 992714964));
                sb.AppendLine("");
                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(932582458 ^ 932583280));
                sb.AppendLine("");
                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-1099531534 ^ -1099532008));
                TopMostMessageBox.Show(sb.ToString(), ResourceStrings.pIYcQVl4Z6(unchecked(-(2112564617)) ^ -2112563423), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Posts one new vaccination. It returns the registry id on success, a fixed text on 401,
        /// or a fixed prefix plus the service message when the record is rejected. It throws when
        /// the body lacks the expected marker. Values are sent mostly as given: only the site and
        /// route codes are remapped, and the dates are formatted here.
        /// </summary>
        public string NuovaVaccinazioneCore(string codiceUSL, string codizioneRischioVaccinazione, string categoriaRischioVaccinazione, string pregresso_covid, string lotto, string luogoSomministrazione, string comuneSomministrazione,
           string sitoInoculo, string viaSomm, string aicFarmaco, string gravidanza, string fornitoDaAsl, string dataPrimoTampone, IPaziente paziente, DateTime dataEsecuzione, DateTime dataScadenzaLotto, 
           string unitaErogatrice, string associazioneVaccinale, string nomeCommerciale, string codiceResponsabile, string username, string password)
        {
            // ServicePointManager settings are process-wide, so TLS 1.0, 1.1 and 1.2 stay enabled
            // for connections opened later by any code in the process. The callback accepts a
            // server certificate only when default validation reported no errors.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            // The base URL comes from a region property and falls back to a fixed value when the
            // property is empty or missing.
            string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(1395463453 ^ 1395463591), ResourceStrings.pIYcQVl4Z6(1337282470 >> 4 ^ 83581406), ResourceStrings.pIYcQVl4Z6(1845112327 ^ 1845112607));
            if (string.IsNullOrEmpty(xx))
            {
                xx = ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896820535);
            }
            // ADomicilio is sent as the text "True" or "False", from comparing the place code with
            // a fixed value; Gravidanza below works the same way. NomeCommerciale gets whatever
            // the caller passes, and Inserimento_avacs_20 passes the AIC code there.
            VaccinazioneInserimento lista = new VaccinazioneInserimento
            {
                ADomicilio = (luogoSomministrazione == ResourceStrings.pIYcQVl4Z6(256025337 ^ 256027039)).ToString(),
                CodiceAic = aicFarmaco,
                CodiceAssociazione = associazioneVaccinale,
                CodiceCondizioneRischio = categoriaRischioVaccinazione,
                CodiceCondizioneSanitaria = codizioneRischioVaccinazione,
                CodiceFiscalePaziente = paziente.CodiceFiscale,
                CodiceIstatComuneEffettuazione = comuneSomministrazione,
                CodiceLotto = lotto,
                CodiceNomeCommerciale = nomeCommerciale
            };
            // Local site codes are translated through SitoDiInoculo. A code with no entry is sent
            // unchanged, so an unmapped code X goes out as X.
            lista.CodiceSitoInoculazione = SitoDiInoculo.ContainsKey(sitoInoculo) ? SitoDiInoculo[sitoInoculo] : sitoInoculo;
            // CodiceStruttura and CodiceUsl are each a fixed prefix followed by the same
            // codiceUSL; the two prefixes are separate resource strings.
            lista.CodiceStruttura = ResourceStrings.pIYcQVl4Z6(-1231140322 ^ -1231140090) + codiceUSL;
            lista.CodiceUnitaErogatrice = unitaErogatrice;
            lista.CodiceUsl = ResourceStrings.pIYcQVl4Z6(91894097 << 4 ^ 1470305288) + codiceUSL;
            lista.CodiceViaSomministrazione = ViaDiSomministrazione.ContainsKey(viaSomm) ? ViaDiSomministrazione[viaSomm] : viaSomm;
            // Dates are formatted here with fixed patterns, so callers pass DateTime values. A
            // DateTime.MinValue left by a failed parse upstream is formatted and sent like any
            // other date.
            lista.DataEffettuazione = dataEsecuzione.ToString(ResourceStrings.pIYcQVl4Z6(unchecked(-(2112564617)) ^ -2112562701));
            lista.DataPrimoTamponePositivoCovid = dataPrimoTampone;
            lista.DataScadenzaLotto = dataScadenzaLotto.ToString(ResourceStrings.pIYcQVl4Z6(-2126674535 ^ -2126672355));
            lista.Gravidanza = (gravidanza == ResourceStrings.pIYcQVl4Z6(1664831029 ^ 1664828755)).ToString();
            lista.InfezionePregressaCovid = pregresso_covid;
            lista.TipoErogatore = ResourceStrings.pIYcQVl4Z6(-1874639765 ^ -1874638417);
            // Payment type is one of two fixed values, chosen by comparing fornitoDaAsl with a
            // fixed text. A null or any other value picks the second one. Importo is always a
            // fixed value and is not computed.
            lista.TipoPagamento = fornitoDaAsl == ResourceStrings.pIYcQVl4Z6(67898078 ^ 67895736) ? ResourceStrings.pIYcQVl4Z6(401620769 << 1 ^ 803238800) : ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281719251);
            lista.Importo = ResourceStrings.pIYcQVl4Z6(326532561 ^ 326529299);
            // The same responsible code fills both the responsible field and the vaccinator field.
            lista.CodiceResponsabile = codiceResponsabile;
            lista.CodiceVaccinatore = codiceResponsabile;

            // A new RestClient is created for each call. Its options carry only the base URL, and
            // Resource supplies the path.
            var client = new RestClient(new RestClientOptions(xx), null, null, false);
            var request = new RestRequest();
            request.Method = Method.Post;
            request.Resource = ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408115592);
            request.AddJsonBody(lista);
            // The key header value also comes from a region property, with a fixed fallback when
            // the property is empty.
            string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(~-305290784 ^ 305290917), ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816438108), ResourceStrings.pIYcQVl4Z6(~-151829372 ^ 151829091));
            if (string.IsNullOrEmpty(api))
            {
                api = ResourceStrings.pIYcQVl4Z6(~1479741361 ^ -1479737822);
            }
            // Username, password and key travel as request headers. The body logged just below
            // does not include them, and LogRestExchange masks every header value.
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(2074639426 ^ 1290172140 ^ 927859922), username);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(932582458 ^ 932584104), password);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(669746051 ^ 669748517), api);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(unchecked(-(255856655)) ^ -255860429), ResourceStrings.pIYcQVl4Z6(1412287924 ^ 1412285294));
            // Logs the JSON body before sending, so a call that then fails still leaves its
            // request in the debug log.
            ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(lista, Newtonsoft.Json.Formatting.None), ResourceStrings.pIYcQVl4Z6(~-1918717812 ^ 1918714637), ResourceStrings.pIYcQVl4Z6(unchecked(-211175892 - 2052047232) ^ 2031745086), ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896820453), false);
            var response = client.Execute(request);

            // A 401 is answered with a fixed text before the body is read or the exchange is
            // logged. An unauthorized call therefore leaves only the request entry in the log.
            if (response?.StatusCode == HttpStatusCode.Unauthorized)
            {
                return ResourceStrings.pIYcQVl4Z6(1017024261 ^ 1017020431);
            }

            // The full exchange is logged with masked headers first, then the raw body on its own.
            string risposta = response.Content;
            LogRestExchange(request, response, ResourceStrings.pIYcQVl4Z6(-200788028 ^ -200787826), client);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(risposta, ResourceStrings.pIYcQVl4Z6(-539217660 << 1 ^ -1078432138), ResourceStrings.pIYcQVl4Z6(474017271 ^ 474014053), ResourceStrings.pIYcQVl4Z6(1362157392 ^ -1330792117 ^ -509777235), false);
            // Only a body that contains a fixed marker is parsed as a JSON reply; any other body
            // ends in the exception at the bottom.
            if (risposta.Contains(ResourceStrings.pIYcQVl4Z6(-1900816646 ^ -1900815998)))
            {
                // Null JSON values are ignored, so reply properties keep their defaults. Success
                // then decides between returning the registry id and building an error.
                var reply = JsonConvert.DeserializeObject<VaccinazioneResponse>(risposta, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (reply.Success)
                {
                    return reply.IdAssociazione;
                }
                else
                {
                    // When the rejection message contains a fixed text, the code first looks for a
                    // single matching remote record it can adopt. Only if that fails does it
                    // report an error.
                    if(reply.Message.Contains(ResourceStrings.pIYcQVl4Z6(-1628454502 << 4 ^ -285469142)))
                    {
                        try
                        {
                            // Loads this patient's local vaccines from the same fixed start date,
                            // only to see which external ids are already taken.
                            List<Vaccino> lp = new VaccinoAdapter(dbConnParams).GetVaccini(null, paziente.IdMw.IdStr, new DateTime(2022, 9, 1), null, null, TipoEstrazioneVaccino.ComeInMillewin, null);
                            // Downloads the patient's remote vaccinations. A null result from
                            // RecuperoDatiVaccinali makes DeserializeObject throw, and the empty
                            // catch turns that into the normal error return.
                            var datiVaccinali = JsonConvert.DeserializeObject<DatiVaccinaliExport>(RecuperoDatiVaccinali(paziente.CodiceFiscale, unitaErogatrice, username, password), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                            // Keeps remote records with the same AIC code and the same execution
                            // date. The dates are compared as strings in one fixed format on both
                            // sides, so only the parts that format prints must agree.
                            List<DatiVaccinali> datiVaccinaliFiltratiVueSpe = datiVaccinali.DatiVaccinali.FindAll(vacc => vacc.DataEffettuazione.ToString(ResourceStrings.pIYcQVl4Z6(-539217660 << 1 ^ -1078443286)) == dataEsecuzione.ToString(ResourceStrings.pIYcQVl4Z6(-539217660 << 1 ^ -1078443286)) && vacc.CodiceAic == aicFarmaco);
                            // Adopts the remote id only when exactly one candidate exists and no
                            // local vaccine already carries that id. Zero or several candidates,
                            // or an id already in use, fall through to the error text.
                            if (datiVaccinaliFiltratiVueSpe.Count == 1 && lp.FindAll(v => v.IdEsterno == datiVaccinaliFiltratiVueSpe[0].IdAssociazione).Count==0)
                            {
                                return datiVaccinaliFiltratiVueSpe[0].IdAssociazione;
                            }
                        }catch (Exception) { }

                    }
                    if (response?.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return ResourceStrings.pIYcQVl4Z6(157500371 >> 6 ^ 2458117);
                    }
                    return ResourceStrings.pIYcQVl4Z6(unchecked(-373920049 + 1073577419) ^ 699654324) + reply.Message;
                }
            }
            else
            {
                // Thrown with a fixed message, so the response body is not in the exception; it
                // appears only in the logs written above.
                throw new Exception(ResourceStrings.pIYcQVl4Z6(unchecked(-(-1924468207)) ^ 1924472261));
            }
        }

        /// <summary>
        /// Reads one vaccination from the XML payload and completes it from the database and
        /// configuration. It sends the record through NuovaVaccinazioneCore and records the outcome
        /// in the patient's attachment. Any exception is logged and rethrown unchanged.
        /// </summary>
        string Inserimento_avacs_20(string xml, string username, string password)
        {
            try
            {
                XmlDocument docx = new XmlDocument();
                docx.LoadXml(xml);
                string CODICE_RISCHIO = string.Empty;
                string PERE_CATEGORIA = string.Empty;
                // The two hex keys identify the local vaccine in the same way as in
                // InvioVaccinazione.
                string codiceMw = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(~1479741361 ^ -1479741180)).InnerText);
                string codiceVaccino = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(474017271 ^ 474016851)).InnerText);

                // Nodes read with plain .InnerText are required: if one is missing, the
                // NullReferenceException is logged and rethrown by the catch below. Nodes read
                // with ?.InnerText are optional and yield null.
                string MW_ID = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-1537103931 - -500785322) ^ -1036317201)).InnerText;
                string pregresso_covid = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-(-764587461)) ^ 764586013))?.InnerText;
                string data_primo_tampone_covid = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(716018107 ^ 716019607))?.InnerText;
                string LOTTO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-722320468 ^ -857588152 ^ 403733346)).InnerText;
                string DATA_SCAD = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-(1517709038)) ^ -1517707308)).InnerText;
                string CODICE_SERVIZIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1664831029 ^ 1664829719)).InnerText;
                string CODICE_COMUNE = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(363073599 ^ 363075399)).InnerText;
                string SITO_INOCULO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1784077876 ^ 1784076772))?.InnerText;
                string VIA_SOMM = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(1000665627 - 347359232) ^ 653304341))?.InnerText;
                string CODICE_AIC = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896819225)).InnerText;
                string GRAVIDANZA = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-(255856655)) ^ -255858837))?.InnerText;
                string FORNITURA_PREZZO_SSN = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1337282470 >> 4 ^ 83581982))?.InnerText;
                string DESCRIZIONE = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1388330533 ^ -1388328723))?.InnerText;
                string DETTAGLIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1410996578 ^ -1410994406))?.InnerText;

                // Risk code and category are read only when their node exists, and a fixed
                // substring is removed from each. Without the node they stay empty strings, not
                // null.
                if (docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(204482536 << 3 ^ 1635858066))?.InnerText != null)
                    CODICE_RISCHIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337546638))?.InnerText.Replace(ResourceStrings.pIYcQVl4Z6(-673074401 ^ -687925332 ^ 18788051), "");
                if (docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337545786))?.InnerText != null)
                    PERE_CATEGORIA = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1175809291 ^ -1175807853))?.InnerText.Replace(ResourceStrings.pIYcQVl4Z6(903034982 << 1 ^ 1806072376), "");

                string XMLdata_primo_tampone_covid = null;

                // Looks up the vaccine by its keys, takes the patient from the vaccine record and
                // the user from MW_ID. These three objects supply the data that the XML does not
                // carry.
                Vaccino OBJ_VACCINO = new VaccinoAdapter(dbConnParams).GetVaccinoByID(codiceMw, codiceVaccino);
                IPaziente OBJ_PAZ = new PazienteAdapter(dbConnParams).GetPatientFromId(OBJ_VACCINO.IdPazienteMw.IdStr);
                IUser OBJ_PDSUSER = new UserAdapter(dbConnParams).GetUserFromId(new IdMwUser(MW_ID).IdStr);
                DateTime outDate;
                // TryParseExact results are not checked. On a bad date, outDate stays
                // DateTime.MinValue and is passed on. The execution date node itself is required.
                DateTime.TryParseExact(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1295504179 ^ 1295505865)).InnerText, ResourceStrings.pIYcQVl4Z6(~1479741361 ^ -1479738624), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate);
                DateTime outDate1;
                DateTime.TryParseExact(DATA_SCAD, ResourceStrings.pIYcQVl4Z6(-722320468 ^ -857588152 ^ 403732138), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate1);

                // Only when the prior-infection flag equals a fixed value is the first positive
                // swab date parsed and reformatted. Otherwise the value stays null in both the
                // request and the attachment.
                if (pregresso_covid == ResourceStrings.pIYcQVl4Z6(1825568028 >> 1 ^ 912781800))
                {
                    DateTime outDate2;
                    DateTime.TryParseExact(data_primo_tampone_covid, ResourceStrings.pIYcQVl4Z6(1528235409 ^ 1212573584 ^ 324102509), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate2);
                    XMLdata_primo_tampone_covid = outDate2.ToString(ResourceStrings.pIYcQVl4Z6(unchecked(-1992512604 + 641873941) ^ -1350637507));
                }

                // Responsible code and provider unit come from nation properties. Either one falls
                // back to the user's CodiceFiscale when its property is empty.
                string CODICE_RESPONSABILE = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(57409208 ^ 57409026), ResourceStrings.pIYcQVl4Z6(-1388330533 ^ -1388328343));
                if (string.IsNullOrEmpty(CODICE_RESPONSABILE))
                    CODICE_RESPONSABILE = OBJ_PDSUSER.CodiceFiscale;
                string CODICE_EROGATORE = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337548518), ResourceStrings.pIYcQVl4Z6(~-1918717812 ^ 1918715035));
                if (string.IsNullOrEmpty(CODICE_EROGATORE))
                    CODICE_EROGATORE = OBJ_PDSUSER.CodiceFiscale;

                // Lot codes are cut to 14 characters and then trimmed. A 20-character lot keeps
                // its first 14 characters without surrounding spaces, and shorter lots pass
                // through untouched.
                if (!string.IsNullOrEmpty(LOTTO) && LOTTO.Length > 14)
                {
                    LOTTO = LOTTO?.Substring(0, 14).Trim();
                }

                // The association code comes from the database; an empty result is passed on as it
                // is.
                string associazioneVaccinale = GetAssociazioneVaccinale(CODICE_AIC);

                // The AIC code is passed on as the commercial-name argument.
                string profile_link = CODICE_AIC;

                // The place argument is a fixed value when the service code matches a fixed code,
                // and empty otherwise. NuovaVaccinazioneCore's home-delivery test depends on this
                // mapping.
                string XML = NuovaVaccinazioneCore(
                                    OBJ_PDSUSER.CodiceAsl,
                                    CODICE_RISCHIO,
                                    PERE_CATEGORIA,
                                    pregresso_covid,
                                    LOTTO,
                                    CODICE_SERVIZIO == ResourceStrings.pIYcQVl4Z6(942317158 ^ 942314062) ? ResourceStrings.pIYcQVl4Z6(unchecked(-1422492716 + 1343022916) ^ -79468418) : "",
                                    CODICE_COMUNE,
                                    SITO_INOCULO,
                                    VIA_SOMM,
                                    CODICE_AIC,
                                    GRAVIDANZA,
                                    FORNITURA_PREZZO_SSN,
                                    XMLdata_primo_tampone_covid,
                                    OBJ_PAZ,
                                    outDate,
                                    outDate1,
                                    CODICE_EROGATORE,
                                    associazioneVaccinale,
                                    profile_link,
                                    CODICE_RESPONSABILE,
                                    username,
                                    password
                                    );

                string AVACS = string.Empty;
                string MSG = string.Empty;

                // Splits the outcome in two. Text containing a fixed marker, or empty text, has
                // the marker removed and becomes the entry's error. Any other text is taken as the
                // registry id and confirmed with an information box. The id reaches the attachment
                // as code_iscrizione and the error as errore.
                if (XML.Contains(ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732710477)) || string.IsNullOrEmpty(XML))
                {
                    AVACS = XML.Replace(ResourceStrings.pIYcQVl4Z6(unchecked(-831769655 - 1323213556) ^ 2139987195), "");
                }
                else
                {
                    MSG = XML;

                    TopMostMessageBox.Show(ResourceStrings.pIYcQVl4Z6(669746051 ^ 669749187), ResourceStrings.pIYcQVl4Z6(1157068629 ^ 1157069611), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Records the outcome whether the send succeeded or not, so failures also show up
                // in the attachment.
                AggiornaAllegatoVaccinazioni(OBJ_PAZ.IdMw, OBJ_PDSUSER.IdMw, MSG, false, AVACS, CODICE_RISCHIO, PERE_CATEGORIA, CODICE_SERVIZIO, GRAVIDANZA, VIA_SOMM, SITO_INOCULO,
                    LOTTO, DATA_SCAD, CODICE_AIC, pregresso_covid, XMLdata_primo_tampone_covid, DESCRIZIONE, DETTAGLIO, codiceMw);
                return XML;
            }
            catch (Exception ex)
            {
                // Logs only the exception message. The bare throw keeps the original stack trace
                // for the caller.
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408115244), ResourceStrings.pIYcQVl4Z6(992715370 ^ 992718584), ResourceStrings.pIYcQVl4Z6(1017024261 ^ 1017021363), false);
                throw;
            }
        }

        /// <summary>
        /// Writes extra details of a vaccine through the adapter and always returns true; a failing
        /// adapter call throws instead. The motive is the text before the first '|' of the first
        /// MotivoVaccinazione entry, so "A|B" gives "A" and an empty list gives "". A null
        /// CampagnaVaccinale or PercorsoVaccinale counts as false.
        /// </summary>
        bool SetInformazioniAggiuntive(Vaccino vaccino, string tipoRischio)
        {
            IVaccinoAdapter<Vaccino> vAdpt = new VaccinoAdapter(dbConnParams);  
            string motivo = vaccino.MotivoVaccinazione.Count > 0 ? vaccino.MotivoVaccinazione[0].Split('|')[0] : "";
            vAdpt.SetInformazioniAggiuntiveVaccino(vaccino.IdPazienteMw.IdStr, vaccino.Id, vaccino.SitoInoculo, vaccino.ViaDiSomministrazione, vaccino.CampagnaVaccinale.GetValueOrDefault() ? ResourceStrings.pIYcQVl4Z6(-1175809291 ^ -1175807597) : ResourceStrings.pIYcQVl4Z6(1337282470 >> 4 ^ 83580984), vaccino.PercorsoVaccinale.GetValueOrDefault() ? ResourceStrings.pIYcQVl4Z6(1812257926 ^ 1812256736) : ResourceStrings.pIYcQVl4Z6(-1628454502 << 4 ^ -285469342), tipoRischio, motivo, vaccino.CodicePip, vaccino.CodiceIstatLuogoVaccinazione, vaccino.CodiceDistrettoLuogoVaccinazione, vaccino.Oscurato.GetValueOrDefault());
            return true;
        }

        /// <summary>
        /// Keeps a JSON list of sent vaccinations in a per-patient attachment. It loads the list,
        /// adds or updates the entries for this registry id, and stores the whole document back.
        /// The attachment has a fixed id on page 0 and is rewritten even when nothing changed.
        /// </summary>
        void AggiornaAllegatoVaccinazioni(IdMwPatient patient_id, IdMwUser doc_id, string code_iscrizione, bool bDelete, string errore, string codice_rischio, string categoria,
            string luogo_somministrazione, string gravidanza, string via_somministrazione, string sitoInoculo, string lotto, string data_scadenza_lotto, string codice_aic,
            string pregresso_covid, string data_primo_tampone_covid, string descrizione, string dettaglio, string codice_mw)
        {

            JsonReference obj_vaccini = null;
            var objectDAO = new MilleBridge.Adapter.AllegatiAdapter(dbConnParams);
            // Reads the patient's existing JSON attachment; when there is none, obj_vaccini stays
            // null.
            Allegato OBJ_VACC_ALL_V2 = objectDAO.GetAllegatoByID(patient_id.IdStr, ResourceStrings.pIYcQVl4Z6(-601573157 ^ -601574381), 0, Beans.TipoAllegato.JSON);

                        
            // The error handler marks every deserialization error as handled, so a damaged
            // document yields a partial object or null instead of an exception.
            if (OBJ_VACC_ALL_V2 != null)
                obj_vaccini = JsonConvert.DeserializeObject<JsonReference>
                    (OBJ_VACC_ALL_V2.Testo, new JsonSerializerSettings { Error = (se, ev) => { ev.ErrorContext.Handled = true;} });

            // Starts an empty document when none exists or when the stored one could not be read.
            // This gives the FindAll calls below a list to search.
            if (obj_vaccini == null)
            {
                obj_vaccini = new JsonReference();
                obj_vaccini.Data = new List<JsonImmunization>();
            }


            // Home-delivery marker for the check string: a fixed text when the place code equals a
            // fixed code, otherwise empty.
            string domicilio = (luogo_somministrazione == ResourceStrings.pIYcQVl4Z6(91894097 << 4 ^ 1470306616)) ? ResourceStrings.pIYcQVl4Z6(128316994 ^ 128318756) : "";

            // Entries are matched on the registry id. When none match, or the id is empty, a new
            // entry is added unless this is a delete; when several match, every one of them is updated.
            if (!bDelete && (string.IsNullOrEmpty(code_iscrizione) || obj_vaccini.Data.FindAll(d => d.ImmunizationId == code_iscrizione).Count == 0))
            {
                List<JsonImmunization> list = obj_vaccini.Data;
                JsonImmunization JsonImmunization = new JsonImmunization();
                JsonImmunization.Deleted = false;
                // ImmuCheckData joins the fields in a fixed order with fixed separators:
                // pregnancy, home marker, route, site, risk, category, lot, lot expiry, AIC, prior
                // infection, swab date. The expiry is parsed with Convert.ToDateTime in the
                // current culture and then reformatted. An empty expiry string throws
                // FormatException; null becomes DateTime.MinValue.
                JsonImmunization.ImmuCheckData = gravidanza + ResourceStrings.pIYcQVl4Z6(-1683143697 ^ -1683140811)
                                            + domicilio
                                            + ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337545350)
                                            + via_somministrazione
                                            + ResourceStrings.pIYcQVl4Z6(128316994 ^ 128318104)
                                            + sitoInoculo
                                            + ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816438720)
                                            + codice_rischio
                                            + ResourceStrings.pIYcQVl4Z6(418944666 ^ 418945600)
                                            + categoria
                                            + ResourceStrings.pIYcQVl4Z6(961327297 ^ 961330203)
                                            + lotto
                                            + ResourceStrings.pIYcQVl4Z6(363073599 ^ 363076837)
                                            + Convert.ToDateTime(data_scadenza_lotto).ToString(ResourceStrings.pIYcQVl4Z6(-673074401 ^ -687925332 ^ 18786387))
                                            + ResourceStrings.pIYcQVl4Z6(unchecked(-(1592439891)) ^ -1592440969)
                                            + codice_aic
                                            + ResourceStrings.pIYcQVl4Z6(2074639426 ^ 1290172140 ^ 927860340)
                                            + pregresso_covid
                                            + ResourceStrings.pIYcQVl4Z6(~1479741361 ^ -1479738220)
                                            + data_primo_tampone_covid;
                // A new entry carries the registry id (empty after a failure), the error text and
                // the local vaccine key, and is not marked as deleted.
                JsonImmunization.ImmunizationId = code_iscrizione;
                // The description is descrizione and dettaglio joined by a fixed separator; null
                // parts add nothing to the concatenation.
                JsonImmunization.ImmuDescription = descrizione + ResourceStrings.pIYcQVl4Z6(-1099531534 ^ -1099532300) + dettaglio;
                JsonImmunization.PatientId = patient_id.IdStr;
                JsonImmunization.MwId = codice_mw;
                JsonImmunization.ToBeDeleted = false;
                JsonImmunization.Error = errore;
                list.Add(JsonImmunization);
            }
            else
            {
                // Each matching entry first gets the new error and local key. A non-empty error
                // leaves the rest of the entry as it was.
                foreach (JsonImmunization x in obj_vaccini.Data.FindAll(d => d.ImmunizationId == code_iscrizione))
                {
                    try
                    { 
                        x.Error = errore;
                        x.MwId = codice_mw;
                    }
                    catch (Exception) {}
                    // With no error, an entry already flagged ToBeDeleted, or any match during a
                    // delete, becomes Deleted and loses its id, so later lookups by that id no
                    // longer find it. Otherwise its check string is rebuilt from the new values.
                    // ImmuDescription is not refreshed on this path.
                    if (string.IsNullOrEmpty(errore))
                    {
                        if (x.ToBeDeleted || bDelete)
                        {
                            x.ToBeDeleted = false;
                            x.Deleted = true;
                            x.ImmunizationId = string.Empty;
                        }
                        else
                        {
                            // Uses the same field order as the check string of a new entry.
                            x.ImmuCheckData = gravidanza + ResourceStrings.pIYcQVl4Z6(unchecked(-(255856655)) ^ -255859925)
                            + domicilio
                            + ResourceStrings.pIYcQVl4Z6(unchecked(-1537103931 - -500785322) ^ -1036319563)
                            + via_somministrazione
                            + ResourceStrings.pIYcQVl4Z6(-1874639765 ^ -1874638671)
                            + sitoInoculo
                            + ResourceStrings.pIYcQVl4Z6(1295504179 ^ 1295507433)
                            + codice_rischio
                            + ResourceStrings.pIYcQVl4Z6(-154109385 ^ -154110227)
                            + categoria
                            + ResourceStrings.pIYcQVl4Z6(unchecked(-(1985055930)) ^ -1985052772)
                            + lotto
                            + ResourceStrings.pIYcQVl4Z6(~-913767562 ^ 913764435)
                            + Convert.ToDateTime(data_scadenza_lotto).ToString(ResourceStrings.pIYcQVl4Z6(unchecked(174651966 + -1079221794) ^ -904572676))
                            + ResourceStrings.pIYcQVl4Z6(unchecked(-(1790292254)) ^ -1790295496)
                            + codice_aic
                            + ResourceStrings.pIYcQVl4Z6(525044976 ^ 525041706)
                            + pregresso_covid
                            + ResourceStrings.pIYcQVl4Z6(942317158 ^ 942314172)
                            + data_primo_tampone_covid;
                        }
                    }
                }
            }
            // The document is written back as one Allegato with the fixed id and reference, page
            // 0, JSON type and both timestamps set to now. The doctor id is the caller's user.
            List<Allegato> objList = new List<Allegato>()
            {
                new Allegato()
                {
                    IdPazienteMw=patient_id,
                    IdMedico=doc_id,
                    Id= ResourceStrings.pIYcQVl4Z6(1412287924 ^ 1412284796),
                    Testo = JsonConvert.SerializeObject(obj_vaccini),
                    DataInserimento= DateTime.Now,
                    DataAggiornamento = DateTime.Now,
                    Tipo= Beans.TipoAllegato.JSON,
                    Pagina= 0,
                    Riferimento= ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816438390)
                }
            };
            // Store receives the whole serialized document, not only the entries changed above.
            objectDAO.Store(objList, false);
        }
        /// <summary>
        /// Sends an edit of the registry record identified by idEsterno. On success it returns the
        /// id it sent, not one taken from the reply. A 401 gives a fixed text, a rejection gives a
        /// fixed prefix plus the service message, and a body without the marker is thrown as the
        /// exception message.
        /// </summary>
        public string ModificaVaccinazioneCore(string idEsterno, string codizioneRischioVaccinazione, string categoriaRischioVaccinazione, string pregresso_covid, string lotto,
           string luogoSomministrazione, string sitoInoculo, string viaSomm, string gravidanza, string dataPrimoTampone, string cfPaziente, DateTime dataScadenzaLotto, 
           string unitaErogatrice,string nomeCommerciale, string username, string password)
        {
            // The edit body has fewer fields than an insert: it carries no AIC, ISTAT place,
            // structure, USL, execution date, payment, amount or responsible codes. ADomicilio and
            // Gravidanza become "True" or "False" through fixed comparisons, as on insert.
            VaccinazioneModifica lista = new VaccinazioneModifica
            {
                IdAssociazione = idEsterno,
                ADomicilio = (luogoSomministrazione == ResourceStrings.pIYcQVl4Z6(2074639426 ^ 1290172140 ^ 927859144)).ToString(),
                CodiceCondizioneRischio = categoriaRischioVaccinazione,
                CodiceCondizioneSanitaria = codizioneRischioVaccinazione,
                CodiceFiscalePaziente = cfPaziente,
                CodiceLotto = lotto,
                CodiceNomeCommerciale = nomeCommerciale
            };
            // Site and route use the same maps as on insert and fall back to the raw code.
            lista.CodiceSitoInoculazione = SitoDiInoculo.ContainsKey(sitoInoculo) ? SitoDiInoculo[sitoInoculo] : sitoInoculo;
            lista.CodiceUnitaErogatrice = unitaErogatrice;
            lista.CodiceViaSomministrazione = ViaDiSomministrazione.ContainsKey(viaSomm) ? ViaDiSomministrazione[viaSomm] : viaSomm;
            lista.DataPrimoTamponePositivoCovid = dataPrimoTampone;
            lista.DataScadenzaLotto = dataScadenzaLotto.ToString(ResourceStrings.pIYcQVl4Z6(1664207781 ^ 1664204833));
            lista.Gravidanza = (gravidanza == ResourceStrings.pIYcQVl4Z6(~1036395189 ^ -1036397012)).ToString();
            lista.InfezionePregressaCovid = pregresso_covid;

            // Sets the same process-wide TLS options as the insert path. Here they are set after
            // the body is built and before the client is created.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => { return errors == SslPolicyErrors.None; };
            string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(-1628454502 << 4 ^ -285468390), ResourceStrings.pIYcQVl4Z6(-1271909027 ^ -38613189 ^ 1233319746), ResourceStrings.pIYcQVl4Z6(~-913767562 ^ 913767825));
            if (string.IsNullOrEmpty(xx))
            {
                xx = ResourceStrings.pIYcQVl4Z6(-1508157120 ^ -1508158428);
            }
            var client = new RestClient(new RestClientOptions(xx), null, null, false);
            var request = new RestRequest();
            request.Method = Method.Post;
            request.Resource = ResourceStrings.pIYcQVl4Z6(2074639426 ^ 1290172140 ^ 927865742);

            request.AddJsonBody(lista);

            string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(unchecked(-(1592439891)) ^ -1592440041), ResourceStrings.pIYcQVl4Z6(-673074401 ^ -687925332 ^ 18786957), ResourceStrings.pIYcQVl4Z6(unchecked(-(-1829444622)) ^ 1829444886));
            if (string.IsNullOrEmpty(api))
            {
                api = ResourceStrings.pIYcQVl4Z6(unchecked(1829771780 - 1805771298) ^ 24000910);
            }

            request.AddHeader(ResourceStrings.pIYcQVl4Z6(~1036395189 ^ -1036397770), username);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-876233871 ^ -876235293), password);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816438212), api);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(1157068629 ^ 1157069207), ResourceStrings.pIYcQVl4Z6(-787370153 ^ -787373683));
            ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(lista, Newtonsoft.Json.Formatting.None), ResourceStrings.pIYcQVl4Z6(418944666 ^ 418945764), ResourceStrings.pIYcQVl4Z6(1664831029 ^ 1664835273), ResourceStrings.pIYcQVl4Z6(-523419656 ^ -523422898), false);
            var response = client.Execute(request);


            // A 401 returns a fixed text before the body is read or the exchange is logged.
            if (response?.StatusCode == HttpStatusCode.Unauthorized)
            {
                return ResourceStrings.pIYcQVl4Z6(unchecked(-1992512604 + 641873941) ^ -1350636365);
            }

            string risposta = response.Content;
            LogRestExchange(request, response, ResourceStrings.pIYcQVl4Z6(-1231140322 ^ -1231135844), client);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(risposta, ResourceStrings.pIYcQVl4Z6(~-151829372 ^ 151828229), ResourceStrings.pIYcQVl4Z6(942317158 ^ 942313114), ResourceStrings.pIYcQVl4Z6(~-1844478881 ^ 1844481814), false);
            // Only a body holding the fixed marker is parsed. Any other raw body becomes the
            // exception message, whereas the insert path throws a fixed text.
            if (risposta.Contains(ResourceStrings.pIYcQVl4Z6(-1397845481 >> 1 ^ -698923405)))
            {
                var reply = JsonConvert.DeserializeObject<VaccinazioneResponse>(risposta, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (reply.Success)
                {
                    // Returns the id that was sent; the caller then uses it to match the existing
                    // attachment entries.
                    return lista.IdAssociazione;
                }
                else
                {
                    if (response?.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return ResourceStrings.pIYcQVl4Z6(unchecked(-(-1127273425)) ^ 1127275739);
                    }
                    return ResourceStrings.pIYcQVl4Z6(unchecked(1450450932 - 735161368) ^ 715292658) + reply.Message;
                }
            }
            else
            {
                throw new Exception(risposta);
            }

        }
        /// <summary>
        /// Edit counterpart of Inserimento_avacs_20, with the same XML reading and attachment
        /// update. It refuses edits whose execution date or place differ from the stored vaccine,
        /// and it passes the service code to the registry without mapping it.
        /// </summary>
        string Modifica_avacs_20(string xml, string username, string password)
        {
            try
            {
                XmlDocument docx = new XmlDocument();
                docx.LoadXml(xml);
                string CODICE_RISCHIO = string.Empty;
                string PERE_CATEGORIA = string.Empty;
                string codiceMw = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-211175892 - 2052047232) ^ 2031744486)).InnerText);
                string codiceVaccino = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1664831029 ^ 1664831377)).InnerText);

                string MW_ID = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408117714)).InnerText;
                string pregresso_covid = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-504801925 ^ -504803165))?.InnerText;
                string data_primo_tampone_covid = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(1039399916 + -1760072050) ^ -720671658))?.InnerText;
                string LOTTO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-1855897127 + 1444132142) ^ -411766399)).InnerText;
                string DATA_SCAD = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1900816646 ^ -1900818372)).InnerText;
                string CODICE_SERVIZIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281716539)).InnerText;
                string SITO_INOCULO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(54105890 + 1127247643) ^ 1181352429))?.InnerText;
                string VIA_SOMM = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896819293))?.InnerText;
                string CODICE_AIC = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(157500371 >> 6 ^ 2458949)).InnerText;
                string GRAVIDANZA = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1784077876 ^ 1784075950))?.InnerText;
                string DESCRIZIONE = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1397845481 >> 1 ^ -698924995))?.InnerText;
                string DETTAGLIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-2126674535 ^ -2126672867))?.InnerText;
                // DATA_VACC and CODICE_COMUNE are checked against the stored vaccine below.
                // DATA_VACC is optional, and a missing node makes that check fail.
                string DATA_VACC = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(~-305290784 ^ 305288421))?.InnerText;
                string CODICE_COMUNE = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(232574704 >> 2 ^ 58143940)).InnerText;

                if (docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1524395778 >> 5 ^ -47639211))?.InnerText != null)
                    CODICE_RISCHIO = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-(-1241409036)) ^ 1241411550))?.InnerText.Replace(ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732711939), "");
                if (docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1078745041 ^ 1078746551))?.InnerText != null)
                    PERE_CATEGORIA = docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(-(1592439891)) ^ -1592442421))?.InnerText.Replace(ResourceStrings.pIYcQVl4Z6(1157068629 ^ 1157070241), "");

                string XMLdata_primo_tampone_covid = null;

                Vaccino OBJ_VACCINO = new VaccinoAdapter(dbConnParams).GetVaccinoByID(codiceMw, codiceVaccino);
                
                // The stored execution date, formatted with a fixed pattern, must equal the XML
                // text exactly. A difference returns a fixed text before anything is sent or
                // stored. A null DataEsecuzione makes .Value throw, and that exception is logged
                // and rethrown.
                if (OBJ_VACCINO.DataEsecuzione.Value.ToString(ResourceStrings.pIYcQVl4Z6(unchecked(967502610 + 668524453) ^ 1636024825)) != DATA_VACC)
                {
                    return ResourceStrings.pIYcQVl4Z6(1395463453 ^ 1395459519);
                }
                // The stored ISTAT place code must equal the XML code exactly, including case and
                // spaces; otherwise a different fixed text is returned.
                if (OBJ_VACCINO.CodiceIstatLuogoVaccinazione != CODICE_COMUNE)
                {
                    return ResourceStrings.pIYcQVl4Z6(1528235409 ^ 1212573584 ^ 324104917);
                }

                
                IPaziente OBJ_PAZ = new PazienteAdapter(dbConnParams).GetPatientFromId(OBJ_VACCINO.IdPazienteMw.IdStr);

                IUser OBJ_PDSUSER = new UserAdapter(dbConnParams).GetUserFromId(new IdMwUser(MW_ID).IdStr);
                DateTime outDate2;
                DateTime.TryParseExact(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(1641831625 >> 4 ^ 102616886)).InnerText, ResourceStrings.pIYcQVl4Z6(-9980148 << 1 ^ -19962538), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate2);
                DateTime outDate3;
                // Lot expiry is parsed as on insert. A parse failure leaves DateTime.MinValue,
                // which is then formatted and sent.
                DateTime.TryParseExact(DATA_SCAD, ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281719639), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate3);

                if (pregresso_covid == ResourceStrings.pIYcQVl4Z6(-154109385 ^ -154111663))
                {
                    DateTime outDate4;
                    DateTime.TryParseExact(data_primo_tampone_covid, ResourceStrings.pIYcQVl4Z6(-1397845481 >> 1 ^ -698924441), CultureInfo.InvariantCulture, DateTimeStyles.None, out outDate4);
                    XMLdata_primo_tampone_covid = outDate4.ToString(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896819159));
                }

                // Only the provider unit comes from configuration here, because an edit carries no
                // responsible code.
                string CODICE_EROGATORE = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(1641831625 >> 4 ^ 102614390), ResourceStrings.pIYcQVl4Z6(-2109719099 ^ -2109721043));
                if (string.IsNullOrEmpty(CODICE_EROGATORE))
                    CODICE_EROGATORE = OBJ_PDSUSER.CodiceFiscale;

                if (!string.IsNullOrEmpty(LOTTO) && LOTTO.Length > 14)
                {
                    LOTTO = LOTTO?.Substring(0, 14).Trim();
                }

                string profile_link = CODICE_AIC;
                // CODICE_SERVIZIO goes in as the place argument without the mapping that the
                // insert path applies. The AIC again fills the commercial-name argument.
                string XML = ModificaVaccinazioneCore(OBJ_VACCINO.IdEsterno, CODICE_RISCHIO, PERE_CATEGORIA, pregresso_covid, LOTTO, CODICE_SERVIZIO,
                                                        SITO_INOCULO, VIA_SOMM, GRAVIDANZA, XMLdata_primo_tampone_covid, OBJ_PAZ.CodiceFiscale,
                                                        outDate3, CODICE_EROGATORE, profile_link, username, password);

                string AVACS = string.Empty;
                string MSG = string.Empty;

                // Splits the outcome as on insert. On success the returned text is the existing
                // external id, so AggiornaAllegatoVaccinazioni updates the entries already stored
                // under it, or adds one when none matches.
                if (XML.Contains(ResourceStrings.pIYcQVl4Z6(992715370 ^ 992718404)) || string.IsNullOrEmpty(XML))
                {
                    AVACS = XML.Replace(ResourceStrings.pIYcQVl4Z6(444145863 ^ 1680041608 ^ 2119846497), "");
                }
                else
                {
                    MSG = XML;

                    TopMostMessageBox.Show(ResourceStrings.pIYcQVl4Z6(128316994 ^ 128317954), ResourceStrings.pIYcQVl4Z6(401620769 << 1 ^ 803238460), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                AggiornaAllegatoVaccinazioni(OBJ_PAZ.IdMw, OBJ_PDSUSER.IdMw, MSG, false, AVACS, CODICE_RISCHIO, PERE_CATEGORIA, CODICE_SERVIZIO, GRAVIDANZA, VIA_SOMM, SITO_INOCULO,
                    LOTTO, DATA_SCAD, CODICE_AIC, pregresso_covid, XMLdata_primo_tampone_covid, DESCRIZIONE, DETTAGLIO, codiceMw);
                return XML;
            }
            catch (Exception ex)
            {
                // Logs the message and rethrows, keeping the original stack trace.
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732710429), ResourceStrings.pIYcQVl4Z6(unchecked(-1537103931 - -500785322) ^ -1036314477), ResourceStrings.pIYcQVl4Z6(-1821930794 << 2 ^ 1302210542), false);
                throw;
            }
        }
        /// <summary>
        /// Deletes a vaccination from the registry and, once the service confirms it, flags the
        /// matching attachment entries as deleted. Returns "True" or "False" from the delete call,
        /// or a fixed text when the region gate rejects the call or the vaccine has no external id.
        /// </summary>
        public string CancellaVaccinazione(string xml, string username, string password)
        {
            // The TLS options are set here because CancellaVaccinazioneCore does not set them
            // itself.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            // Fixed reply returned when the region gate below rejects the call.
            string ok = ResourceStrings.pIYcQVl4Z6(unchecked(-1855897127 + 1444132142) ^ -411769161);
            string kl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(157500371 >> 6 ^ 2461109), ResourceStrings.pIYcQVl4Z6(-601573157 ^ -601573353), ResourceStrings.pIYcQVl4Z6(-1900816646 ^ -1900816414));
            if (!string.IsNullOrEmpty(kl) && !ResourceStrings.pIYcQVl4Z6(unchecked(-(-1924468207)) ^ 1924467917).Contains(kl))
                return ok;
            try
            {
                XmlDocument docx = new XmlDocument();
                docx.LoadXml(xml);
                string codiceMw = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(-1231140322 ^ -1231140012)).InnerText);
                string codiceVaccino = ConvertHexToString(docx.SelectSingleNode(ResourceStrings.pIYcQVl4Z6(unchecked(1450450932 - 735161368) ^ 715289208)).InnerText);

                string idEsternoVaccinazioneAvacs = string.Empty;
                string cfPaziente = string.Empty;

                Vaccino OBJ_VACCINO = new VaccinoAdapter(dbConnParams).GetVaccinoByID(codiceMw, codiceVaccino);

                // A vaccine without an external id has no remote id to send, so a fixed text is
                // returned at once.
                if (string.IsNullOrEmpty(OBJ_VACCINO.IdEsterno))
                    return ResourceStrings.pIYcQVl4Z6(unchecked(-(-1241409036)) ^ 1241413556);

                IPaziente OBJ_PAZ = new PazienteAdapter(dbConnParams).GetPatientFromId(OBJ_VACCINO.IdPazienteMw.IdStr);

                // Unlike the send paths, the user here is the vaccine's responsible doctor, not
                // someone taken from the XML. The fallback unit code is therefore that doctor's.
                IUser OBJ_PDSUSER = new UserAdapter(dbConnParams).GetUserFromId(OBJ_VACCINO.IdMedicoResponsabile.IdStr);
                
                cfPaziente = OBJ_PAZ.CodiceFiscale;
                idEsternoVaccinazioneAvacs = OBJ_VACCINO.IdEsterno;

                // The unit code comes from a nation property and falls back to the doctor's
                // CodiceFiscale; CancellaVaccinazioneCore may still replace it.
                string unitaErogatrice = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(128316994 ^ 128317176), ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281718887));
                if (string.IsNullOrEmpty(unitaErogatrice))
                    unitaErogatrice = OBJ_PDSUSER.CodiceFiscale;

                // The attachment is touched only after a confirmed delete. A false result leaves
                // it unchanged, and an exception is logged and rethrown.
                bool cancellaVaccinazione = CancellaVaccinazioneCore(username, password, idEsternoVaccinazioneAvacs, cfPaziente, unitaErogatrice, OBJ_PDSUSER.CodiceAsl);

                // All detail fields are empty because the delete branch only sets flags and never
                // builds the check string.
                if (cancellaVaccinazione)
                    AggiornaAllegatoVaccinazioni(OBJ_PAZ.IdMw, OBJ_PDSUSER.IdMw, idEsternoVaccinazioneAvacs, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

                return cancellaVaccinazione.ToString();
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(~1479741361 ^ -1479738320), ResourceStrings.pIYcQVl4Z6(-599724523 ^ -599719983), ResourceStrings.pIYcQVl4Z6(-412499118 ^ -412495900), false);
                throw;
            }
        }
        /// <summary>
        /// Posts the delete request for one registry id. Returns true after a confirmation box when
        /// the reply reports success, and false when it reports failure. Throws with the raw body
        /// when the marker is missing. It sets no TLS options and relies on the ServicePointManager
        /// values already in force for the process.
        /// </summary>
        public bool CancellaVaccinazioneCore(string username, string password, string idEsterno, string cfPaziente, string unitaErogatrice, string codiceUSL)
        {

            string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(unchecked(-903950671 + 1148488754) ^ 244537945), ResourceStrings.pIYcQVl4Z6(-599724523 ^ -599727311), ResourceStrings.pIYcQVl4Z6(-1163982362 ^ -1163982594));
            if (string.IsNullOrEmpty(xx))
            {
                xx = ResourceStrings.pIYcQVl4Z6(-570000466 ^ -570001718);
            }
            // A non-empty nation property replaces the unit code passed in, so the property wins
            // over the caller's value.
            string NationCode = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408118504), ResourceStrings.pIYcQVl4Z6(unchecked(-1598707289 - -1978702906) ^ 379997705));
            if (!string.IsNullOrEmpty(NationCode))
                unitaErogatrice = NationCode;
            var client = new RestClient(new RestClientOptions(xx), null, null, false);
            var request = new RestRequest();
            request.Resource = ResourceStrings.pIYcQVl4Z6(1784077876 ^ 1784074204);
            request.Method = Method.Post;

            // The delete body needs only the patient's tax code, the unit code and the registry
            // id.
            VaccinazioneElimina delete = new VaccinazioneElimina
            {
                CodiceFiscalePaziente = cfPaziente,
                CodiceUnitaErogatrice = unitaErogatrice,
                IdAssociazione = idEsterno
            };
            request.AddJsonBody(delete);
            string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(525044976 ^ 525044810), ResourceStrings.pIYcQVl4Z6(1981479859 ^ 1981478285), ResourceStrings.pIYcQVl4Z6(1236504655 ^ 1236504919));
            if (string.IsNullOrEmpty(api))
            {
                api = ResourceStrings.pIYcQVl4Z6(-412499118 ^ -412496578);
            }
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-1669712083 ^ -1669711535), username);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-1221160176 ^ -1221157502), password);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(1078745041 ^ 1078745463), api);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-1410996578 ^ -1410996132), ResourceStrings.pIYcQVl4Z6(unchecked(1450450932 - 735161368) ^ 715291910));
            ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(delete, Newtonsoft.Json.Formatting.None), ResourceStrings.pIYcQVl4Z6(363073599 ^ 363076673), ResourceStrings.pIYcQVl4Z6(-1683143697 ^ -1683140053), ResourceStrings.pIYcQVl4Z6(unchecked(-1992512604 + 641873941) ^ -1350635761), false);
            var response = client.Execute(request);

            // There is no 401 check here, so an unauthorized reply goes through the marker test
            // like any other body.
            string risposta = response.Content;
            LogRestExchange(request, response, ResourceStrings.pIYcQVl4Z6(-2037909304 ^ -2037912960), client);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(risposta, ResourceStrings.pIYcQVl4Z6(716018107 ^ 716021189), ResourceStrings.pIYcQVl4Z6(1362157392 ^ -1330792117 ^ -509773857), ResourceStrings.pIYcQVl4Z6(unchecked(-(1517709038)) ^ -1517709916), false);
            if (risposta.Contains(ResourceStrings.pIYcQVl4Z6(1606885694 ^ 1606889030)))
            {
                var reply = JsonConvert.DeserializeObject<VaccinazioneResponse>(risposta, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (reply.Success)
                {
                    // The confirmation box appears before true is returned, once for each deleted
                    // record.
                    TopMostMessageBox.Show(ResourceStrings.pIYcQVl4Z6(unchecked(-(-1829444622)) ^ 1829441144), ResourceStrings.pIYcQVl4Z6(525044976 ^ 525041806), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
                return false;
            }
            throw new Exception(risposta);
        }

        /// <summary>
        /// Fetches a patient's certificate with a GET and returns reply.Certificato on success. A
        /// reply reporting failure throws with its message. A body without the marker leads to
        /// null. Every exception is logged and rethrown.
        /// </summary>
        public string CertificatoVaccinale(string cfPaziente, string unitaErogatrice, string username, string password)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            try
            {
                string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(~-151829372 ^ 151829441), ResourceStrings.pIYcQVl4Z6(unchecked(-373920049 + 1073577419) ^ 699654590), ResourceStrings.pIYcQVl4Z6(unchecked(-(-517260115)) ^ 517259851));

                if (string.IsNullOrEmpty(xx))
                {
                    xx = ResourceStrings.pIYcQVl4Z6(418944666 ^ 418946046);
                }

                // A non-empty nation property replaces the unit code passed in by the caller.
                string NationCode = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(418944666 ^ 418944544), ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732712331));
                if (!string.IsNullOrEmpty(NationCode))
                    unitaErogatrice = NationCode;

                var client = new RestClient(new RestClientOptions(xx), null, null, false);
                var request = new RestRequest();
                request.Resource = ResourceStrings.pIYcQVl4Z6(157500371 >> 6 ^ 2465741);
                request.Method = Method.Get;

                // The patient code and unit code go in the query string; a GET carries no body.
                request.AddParameter(ResourceStrings.pIYcQVl4Z6(-74211106 ^ -150319739 ^ 211418737), cfPaziente, ParameterType.QueryString);
                request.AddParameter(ResourceStrings.pIYcQVl4Z6(-1900816646 ^ -1900821070), unitaErogatrice, ParameterType.QueryString);
                string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(67898078 ^ 67897956), ResourceStrings.pIYcQVl4Z6(1819690134 << 2 ^ -1311171482), ResourceStrings.pIYcQVl4Z6(932582458 ^ 932582690));
                if (string.IsNullOrEmpty(api))
                {
                    api = ResourceStrings.pIYcQVl4Z6(-539217660 << 1 ^ -1078432668);
                }

                request.AddHeader(ResourceStrings.pIYcQVl4Z6(~-1918717812 ^ 1918714127), username);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(418944666 ^ 418945032), password);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(1819690134 << 2 ^ -1311171330), api);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(1395463453 ^ 1395465183), ResourceStrings.pIYcQVl4Z6(-570000466 ^ -570002060));

                var response = client.Execute(request);
                string risposta = response.Content;
                LogRestExchange(request, response, ResourceStrings.pIYcQVl4Z6(225577467 ^ 1432517543 ^ 1477468470), client);

                ManagerProxy.getInstance().DebugLogManager.LogResponse(risposta, ResourceStrings.pIYcQVl4Z6(232574704 >> 2 ^ 58146754), ResourceStrings.pIYcQVl4Z6(unchecked(-(1790292254)) ^ -1790288574), ResourceStrings.pIYcQVl4Z6(-7823571 ^ -7826533), false);
                if (risposta.Contains(ResourceStrings.pIYcQVl4Z6(961327297 ^ 961331129)))
                {
                    var reply = JsonConvert.DeserializeObject<VaccinazioneResponse>(risposta, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    if (reply.Success)
                    {
                        return reply.Certificato;
                    }
                    else
                    {
                        throw new Exception(reply.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896820269), ResourceStrings.pIYcQVl4Z6(unchecked(-(1985055930)) ^ -1985060634), ResourceStrings.pIYcQVl4Z6(-1202704572 >> 1 ^ -601351404), false);
                throw;
            }
            // Reached only when the response body lacked the marker.
            return null;
        }
        /// <summary>
        /// Fetches a patient's remote vaccination history and returns the raw JSON text for the
        /// caller to parse, as NuovaVaccinazioneCore does with DatiVaccinaliExport. A failed reply
        /// throws its message, and a body without the marker yields null. Only the response body is
        /// logged, not the full exchange.
        /// </summary>
        public string RecuperoDatiVaccinali(string cfPaziente, string codiceErogatoreMedico, string username, string password)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            try
            {
                string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(-601573157 ^ -601573279), ResourceStrings.pIYcQVl4Z6(-1097480813 ^ -1097480009), ResourceStrings.pIYcQVl4Z6(unchecked(-903950671 + 1148488754) ^ 244538363));
                if (string.IsNullOrEmpty(xx))
                {
                    xx = ResourceStrings.pIYcQVl4Z6(1664207781 ^ 1664206529);
                }
                var client = new RestClient(new RestClientOptions(xx), null, null, false);
                // A non-empty nation property overrides the doctor code passed in.
                string NationCode = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ResourceStrings.pIYcQVl4Z6(~1036395189 ^ -1036395024), ResourceStrings.pIYcQVl4Z6(1606885694 ^ 1606888150));
                if (!string.IsNullOrEmpty(NationCode))
                    codiceErogatoreMedico = NationCode;
                var request = new RestRequest();
                request.Resource = ResourceStrings.pIYcQVl4Z6(67898078 ^ 67901714);
                request.Method = Method.Get;

                request.AddParameter(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896821113), cfPaziente, ParameterType.QueryString);
                request.AddParameter(ResourceStrings.pIYcQVl4Z6(-1683143697 ^ -1683140441), codiceErogatoreMedico, ParameterType.QueryString);
                string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(1295504179 ^ 1295504265), ResourceStrings.pIYcQVl4Z6(67898078 ^ 67896544), ResourceStrings.pIYcQVl4Z6(1412287924 ^ 1412287660));
                if (string.IsNullOrEmpty(api))
                {
                    api = ResourceStrings.pIYcQVl4Z6(2074639426 ^ 1290172140 ^ 927859906);
                }

                request.AddHeader(ResourceStrings.pIYcQVl4Z6(363073599 ^ 363077187), username);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(-601573157 ^ -601573815), password);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(-599724523 ^ -599727949), api);
                request.AddHeader(ResourceStrings.pIYcQVl4Z6(363073599 ^ 363077373), ResourceStrings.pIYcQVl4Z6(-257545384 ^ -257546878));

                var response = client.Execute(request);
                string risposta = response.Content;

                ManagerProxy.getInstance().DebugLogManager.LogResponse(risposta, ResourceStrings.pIYcQVl4Z6(525044976 ^ 525041806), ResourceStrings.pIYcQVl4Z6(unchecked(-211175892 - 2052047232) ^ 2031739056), ResourceStrings.pIYcQVl4Z6(525044976 ^ 525041734), false);

                if (risposta.Contains(ResourceStrings.pIYcQVl4Z6(401620769 << 1 ^ 803238202)))
                {
                    // Parsed only to read Success and Message; the raw text is what gets returned.
                    var reply = JsonConvert.DeserializeObject<DatiVaccinaliExport>(risposta, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    if (reply.Success)
                    {
                        return risposta;
                    }
                    throw new Exception(reply.Message);
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(-1628454502 << 4 ^ -285469218), ResourceStrings.pIYcQVl4Z6(1664831029 ^ 1664834089), ResourceStrings.pIYcQVl4Z6(-7823571 ^ -7826533), false);
                throw;
            }
            // Null when the body lacked the marker; NuovaVaccinazioneCore's catch absorbs the
            // failure this then causes.
            return null;
        }

        /// <summary>
        /// Ritorna il testo da inserire nel tooltip con l'elenco dei lotti
        /// </summary>
        public string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password)
        {

            // AIC codes to query: the given code, or, when none is given, every code that
            // GetVaccini returns for the local vaccine code.
            List<string> codiciAic = new List<string>();
            try
            {
                if (string.IsNullOrEmpty(aic))
                {
                    codiciAic = GetVaccini(codiceMwVaccino);
                    // No codes, including after a failed lookup that GetVaccini swallowed, gives
                    // an empty tooltip rather than just the header.
                    if (codiciAic.Count == 0)
                        return string.Empty;
                }
                else
                    codiciAic.Add(aic);

                // The text starts with a fixed header line and ends with a fixed footer, and each
                // lot adds six lines in between.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(418944666 ^ 418939610));

                foreach (string cAic in codiciAic)
                {
                    try
                    {
                        // The original aic is passed along with cAic. When an aic was given, both
                        // hold the same code; without one, GetLottiCore sends cAic under a
                        // different query parameter.
                        RestResponse rr = GetLottiCore(codiceUsl, aic, username, password, cAic);
                        // Only bodies with the marker are parsed. Each lot adds its code, its
                        // expiry in a fixed format and its AIC between fixed lines. Any error for
                        // one code, including a failed parse, is swallowed so the other codes are
                        // still listed.
                        if (rr.Content.Contains(ResourceStrings.pIYcQVl4Z6(1794338483 ^ 1794341885)))
                        {
                            string risposta = rr.Content;
                            JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings();
                            JsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                            List<LottiResponse> listaLotti = JsonConvert.DeserializeObject<List<LottiResponse>>(risposta, JsonSerializerSettings);
                            foreach (LottiResponse ll in listaLotti)
                            {
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-1128316473 ^ -1128311633));
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(1000665627 - 347359232) ^ 653311847) + ll.CodiceLotto + ResourceStrings.pIYcQVl4Z6(-1524395778 >> 5 ^ -47642349));
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(-720718318 + 810900410) ^ 90178662) + ll.DataScadenza.ToString(ResourceStrings.pIYcQVl4Z6(-1174131268 ^ -1174133040)) + ResourceStrings.pIYcQVl4Z6(-1175809291 ^ -1175812301));
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896822707) + ll.CodiceAIC + ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281713131));
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-1231140322 ^ -1231135716));
                                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(-1598707289 - -1978702906) ^ 379999171));
                            }
                        }
                    }
                    catch (Exception)
                    { }
                }
                sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(-211175892 - 2052047232) ^ 2031739540));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Errors not caught inside the loop are logged and rethrown.
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, ResourceStrings.pIYcQVl4Z6(903034982 << 1 ^ 1806073010), ResourceStrings.pIYcQVl4Z6(1395463453 ^ 1395458939), ResourceStrings.pIYcQVl4Z6(-873515581 ^ -873514635), false);
                throw;
            }
        }

        /// <summary>
        /// Queries the lots for a USL and one vaccine code and returns the raw RestResponse without
        /// checking its status or content. When aic is empty, assVaccinale goes out under one query
        /// parameter; otherwise aic goes out under another and assVaccinale is ignored.
        /// </summary>
        public RestResponse GetLottiCore(string codiceUsl, string aic, string username, string password, string assVaccinale)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            string xx = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(unchecked(-903950671 + 1148488754) ^ 244537945), ResourceStrings.pIYcQVl4Z6(-673074401 ^ -687925332 ^ 18786711), ResourceStrings.pIYcQVl4Z6(1337282470 >> 4 ^ 83580386));
            if (string.IsNullOrEmpty(xx))
            {
                xx = ResourceStrings.pIYcQVl4Z6(-1683143697 ^ -1683140981);
            }
            var client = new RestClient(new RestClientOptions(xx), null, null, false);
            var request = new RestRequest();
            request.Resource = ResourceStrings.pIYcQVl4Z6(942317158 ^ 942311452);

            request.Method = Method.Get;
            request.AddParameter(ResourceStrings.pIYcQVl4Z6(unchecked(54105890 + 1127247643) ^ 1181356193), codiceUsl, ParameterType.QueryString);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(-722320468 ^ -857588152 ^ 403731238), ResourceStrings.pIYcQVl4Z6(369677364 << 3 ^ -1337544838));
            string api = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ResourceStrings.pIYcQVl4Z6(1794338483 ^ 1794338313), ResourceStrings.pIYcQVl4Z6(1078745041 ^ 1078745583), ResourceStrings.pIYcQVl4Z6(unchecked(1829771780 - 1805771298) ^ 24000250));
            if (string.IsNullOrEmpty(api))
            {
                api = ResourceStrings.pIYcQVl4Z6(91894097 << 4 ^ 1470307196);
            }
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408114734), username);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(992715370 ^ 992718072), password);
            request.AddHeader(ResourceStrings.pIYcQVl4Z6(401620769 << 1 ^ 803238116), api);

            if (string.IsNullOrEmpty(aic))
                request.AddParameter(ResourceStrings.pIYcQVl4Z6(unchecked(1062603889 + 1335546172) ^ -1896821985), assVaccinale, ParameterType.QueryString);
            else
                request.AddParameter(ResourceStrings.pIYcQVl4Z6(unchecked(967502610 + 668524453) ^ 1636031601), aic, ParameterType.QueryString);
            // The exchange and the body are logged whatever the status, before the response is
            // returned.
            var response = client.Execute(request);

            LogRestExchange(request, response, ResourceStrings.pIYcQVl4Z6(unchecked(-(1790292254)) ^ -1790289870), client);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, ResourceStrings.pIYcQVl4Z6(-325336845 ^ 1090392589 ^ -1402610048), ResourceStrings.pIYcQVl4Z6(225577467 ^ 1432517543 ^ 1477469242), ResourceStrings.pIYcQVl4Z6(-1508157120 ^ -1508157962), false);
            return response;
        }
        /// <summary>
        /// Writes a request/response pair to the debug log under LOG_NAME. The request part holds
        /// the method and final URI, each header name with its value shown as ***, a blank line and
        /// the body; the response part holds status, content, headers, URI and error message as
        /// JSON. Exceptions are swallowed, so a null ResponseUri stops everything from being
        /// logged.
        /// </summary>
        void LogRestExchange(RestRequest myRequest, RestResponse response, string LOG_NAME, RestClient client)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("" + myRequest.Method.ToString() + ResourceStrings.pIYcQVl4Z6(-1202704572 >> 1 ^ -601358004) + response.ResponseUri.ToString());

                foreach (var param in myRequest.Parameters.Where(p => p.Type == ParameterType.HttpHeader))
                {
                    sb.AppendLine(param.Name + ResourceStrings.pIYcQVl4Z6(1337282470 >> 4 ^ 83575310) + "***");
                }
                sb.AppendLine("");
                // Takes the value of the first RequestBody parameter; a GET has none, so an empty
                // line is written.
                sb.AppendLine((myRequest.Parameters.Where(p => p.Type == ParameterType.RequestBody).FirstOrDefault()?.Value)?.ToString());
                ManagerProxy.getInstance().DebugLogManager.LogRequest(sb.ToString(), ResourceStrings.pIYcQVl4Z6(-1397845481 >> 1 ^ -698923659), LOG_NAME, ResourceStrings.pIYcQVl4Z6(unchecked(-720718318 + 810900410) ^ 90185082), false);
                var objResponse = new
                {
                    response.StatusCode,
                    content = response.Content,
                    response.Headers,
                    response.ResponseUri,
                    response.ErrorMessage
                };
                ManagerProxy.getInstance().DebugLogManager.LogResponse(JsonConvert.SerializeObject(objResponse), ResourceStrings.pIYcQVl4Z6(-1508157120 ^ -1508158146), LOG_NAME, ResourceStrings.pIYcQVl4Z6(197014576 ^ 197015686), false);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns the first column of the first row found by a query on the vaccine id, or "" when
        /// no row comes back. The id is converted to text and its quotes are doubled by EscapeSql
        /// before it is placed into the SQL text.
        /// </summary>
        public string GetVaccineExt(Vaccino vac)
        {
            // MilleDbStorage is opened only to get its ProviderFactory. The query runs on a
            // separate connection from CreateConnection, and both are disposed on exit.
            using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
            {
                var _factory = conn.ProviderFactory;
                using (var connection = CreateConnection(_factory, dbConnParams))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = ResourceStrings.pIYcQVl4Z6(-200788028 ^ -200793800) + EscapeSql(Convert.ToString(vac.Id)) + ResourceStrings.pIYcQVl4Z6(-481165310 ^ -481159262);
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                            {
                                // Returning inside the loop stops after the first row; the using
                                // blocks still dispose the reader, the command and both
                                // connections.
                                return reader[0].ToString();
                            }

                    }
                }
            }

            return "";
        }
        /// <summary>
        /// Creates a provider connection, sets its connection string from the given parameters and
        /// opens it. The caller owns the open connection and must dispose it, and errors from Open
        /// reach the caller.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory, Utility.DBConnectionParams _connectionParams)
        {
            var dbConnection = _providerFactory.CreateConnection();
            dbConnection.ConnectionString = _connectionParams.ConnectionString();
            dbConnection.Open();
            return dbConnection;
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, turning O'Neil
        /// into O''Neil. Null stays null, and concatenation then adds nothing.
        /// </summary>
        static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
        /// <summary>
        /// Looks up an amount for an AIC code and site, and tries a second query by site alone when
        /// the first yields nothing. In each query the last row read wins. Two fixed substrings are
        /// removed from the result, which is "" when neither query finds a value. Database errors
        /// reach the caller here.
        /// </summary>
        string GetImporto(string codiceAicFarmaco, string sitoInoculo)
        {

            string Import = string.Empty;
            using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
            {
                var _factory = conn.ProviderFactory;
                using (var connection = CreateConnection(_factory, dbConnParams))
                {
                    // CreateConnection already opens the connection, so this branch runs only if
                    // the connection is in some other state.
                    if (connection.State != System.Data.ConnectionState.Open)
                        connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = ResourceStrings.pIYcQVl4Z6(unchecked(-903950671 + 1148488754) ^ 244534585) + EscapeSql(codiceAicFarmaco) + ResourceStrings.pIYcQVl4Z6(932582458 ^ 932580580) + EscapeSql(sitoInoculo) + ResourceStrings.pIYcQVl4Z6(unchecked(1450450932 - 735161368) ^ 715287352);
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                            {
                                Import = reader[0].ToString();
                            }

                        if (string.IsNullOrEmpty(Import))
                        {
                            // The fallback query uses only the site, because the AIC plus site
                            // lookup gave an empty value.
                            command.CommandText = ResourceStrings.pIYcQVl4Z6(-2035790544 ^ -2035787030) + EscapeSql(sitoInoculo) + ResourceStrings.pIYcQVl4Z6(unchecked(-654791621 - -2062909975) ^ 1408120502);
                            using (var reader = command.ExecuteReader())
                                while (reader.Read())
                                {
                                    Import = reader[0].ToString();
                                }
                        }
                    }

                }
            }

            return Import.Replace(ResourceStrings.pIYcQVl4Z6(474017271 ^ 474015639), "").Replace(ResourceStrings.pIYcQVl4Z6(unchecked(90782501 + -1823496072) ^ -1732712087), "");
        }
        /// <summary>
        /// Finds the vaccination association for an AIC code, running a second query when the first
        /// yields an empty value. Each query keeps the value of its last row, and a DBNull column
        /// reads as "". Database errors are swallowed, so a failure looks like no match: an empty
        /// string.
        /// </summary>
        public string GetAssociazioneVaccinale(string codiceAicFarmaco)
        {

            string GetAssociazioneVaccinale = string.Empty;
            try
            {
                using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
                {
                    var _factory = conn.ProviderFactory;
                    using (var connection = CreateConnection(_factory, dbConnParams))
                    {


                        if (connection.State != System.Data.ConnectionState.Open)
                            connection.Open();

                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = ResourceStrings.pIYcQVl4Z6(unchecked(-373920049 + 1073577419) ^ 699659376) + EscapeSql(codiceAicFarmaco) + ResourceStrings.pIYcQVl4Z6(-1097480813 ^ -1097474697);
                            using (var reader = command.ExecuteReader())
                                while (reader.Read())
                                {
                                    GetAssociazioneVaccinale = reader[0].ToString();
                                }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // The fallback runs when the first query failed, found no row, or found only an empty
            // value.
            try
            {
                if (string.IsNullOrEmpty(GetAssociazioneVaccinale))
                {
                    using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
                    {
                        var _factory = conn.ProviderFactory;
                        using (var connection = CreateConnection(_factory, dbConnParams))
                        {


                            if (connection.State != System.Data.ConnectionState.Open)
                                connection.Open();

                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = ResourceStrings.pIYcQVl4Z6(-481165310 ^ -481158690) + EscapeSql(codiceAicFarmaco) + ResourceStrings.pIYcQVl4Z6(1281717785 ^ 1281715965);
                                using (var reader = command.ExecuteReader())
                                    while (reader.Read())
                                    {
                                        GetAssociazioneVaccinale = reader[0].ToString();
                                    }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return GetAssociazioneVaccinale;

        }
        /// <summary>
        /// Returns the first column of every row of a multi-line query on the local vaccine code;
        /// GetLotti uses these values as AIC codes. Errors are swallowed: a failure mid-read
        /// returns the rows read so far, and an earlier failure returns an empty list.
        /// </summary>
        List<string> GetVaccini(string codiceMw)
        {

            List<string> GetVaccini = new List<string>();
            try
            {
                using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
                {
                    var _factory = conn.ProviderFactory;
                    using (var connection = CreateConnection(_factory, dbConnParams))
                    {
                        if (connection.State != System.Data.ConnectionState.Open)
                            connection.Open();

                        using (var command = connection.CreateCommand())
                        {


                            // The query text is built line by line, and the vaccine code is its
                            // only variable part, quoted through EscapeSql.
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-1175809291 ^ -1175811665));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-673074401 ^ -687925332 ^ 18790571));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(-(2112564617)) ^ -2112565699));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-1388330533 ^ -1388323639));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(174651966 + -1079221794) ^ -904576616));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(-873515581 ^ -873518147));
                            sb.AppendLine(ResourceStrings.pIYcQVl4Z6(unchecked(967502610 + 668524453) ^ 1636029499) + EscapeSql(codiceMw) + ResourceStrings.pIYcQVl4Z6(-1683143697 ^ -1683137781));
                            command.CommandText = sb.ToString();


                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    GetVaccini.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return GetVaccini;
        }
        /// <summary>
        /// Returns a description for a vaccine code, or the code itself when the query fails, finds
        /// no row or yields an empty value. With several rows the last one wins.
        /// </summary>
        string GetDescrizioneVaccino(string codiceMw)
        {
            string rit = codiceMw;
            try
            {
                using (var conn = new MilleBridge.MilleDbStorage(dbConnParams))
                {
                    var _factory = conn.ProviderFactory;
                    using (var connection = CreateConnection(_factory, dbConnParams))
                    {
                        if (connection.State != System.Data.ConnectionState.Open)
                            connection.Open();

                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = ResourceStrings.pIYcQVl4Z6(~-913767562 ^ 913760801) + EscapeSql(codiceMw) + ResourceStrings.pIYcQVl4Z6(256025337 ^ 256031261);
                            using (var reader = command.ExecuteReader())
                                while (reader.Read())
                                {
                                    rit = reader[0].ToString();
                                }
                        }
                    }
                }
            }

            catch (Exception)
            {
            }

            // Also covers a row whose column was DBNull or empty.
            if (string.IsNullOrEmpty(rit))
            {
                rit = codiceMw;
            }

            return rit;
        }
        
        /// <summary>
        /// True when GetAssociazioneVaccinale finds a non-empty association. Because that method
        /// swallows errors, a database failure also gives false, and each call may run two queries.
        /// </summary>
        public bool IsVaccinoInviabile(string codiceAicFarmaco)
        {
            return GetAssociazioneVaccinale(codiceAicFarmaco) != string.Empty ? true : false;
        }

        #region propietà

        /// <summary>
        /// Set once by the constructor and read by every adapter and SQL helper; nothing else in
        /// the class assigns it.
        /// </summary>
        Utility.DBConnectionParams dbConnParams;
        /// <summary>
        /// Turns each pair of hex digits into one character, so "414243" becomes "ABC" and "" stays
        /// "". The input needs an even number of digits: with an odd count the last Substring(0, 2)
        /// throws, and a null input throws too.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                StrValue += Convert.ToChar(Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;

        }

        // Nomenclatura Standard AVACS 
        public static Dictionary<string, string> SitoDiInoculo = new Dictionary<string, string>()
        {
            { ResourceStrings.pIYcQVl4Z6(-1221160176 ^ -1221161848), ResourceStrings.pIYcQVl4Z6(-1271909027 ^ -38613189 ^ 1233315270) },
            { ResourceStrings.pIYcQVl4Z6(128316994 ^ 128313838), ResourceStrings.pIYcQVl4Z6(-1816439654 ^ -1816442066) },
            { ResourceStrings.pIYcQVl4Z6(1412287924 ^ 1412289034), ResourceStrings.pIYcQVl4Z6(961327297 ^ 961326855) },
            { ResourceStrings.pIYcQVl4Z6(-2053976935 ^ -2053975223), ResourceStrings.pIYcQVl4Z6(-1410996578 ^ -1410991802) },
            { ResourceStrings.pIYcQVl4Z6(-1221160176 ^ -1221161740), ResourceStrings.pIYcQVl4Z6(-257545384 ^ -257542988) },
            { ResourceStrings.pIYcQVl4Z6(-412499118 ^ -412492636), ResourceStrings.pIYcQVl4Z6(unchecked(-373920049 + 1073577419) ^ 699659108) },
            { ResourceStrings.pIYcQVl4Z6(444145863 ^ 1680041608 ^ 2119853639), ResourceStrings.pIYcQVl4Z6(418944666 ^ 418952850) }
                                    };
        // Nomenclatura Standard AVACS 
        public static Dictionary<string, string> ViaDiSomministrazione = new Dictionary<string, string>()
        {
            { ResourceStrings.pIYcQVl4Z6(942317158 ^ 942325360), ResourceStrings.pIYcQVl4Z6(unchecked(-(-1136045021)) ^ 1136036811) },
            { ResourceStrings.pIYcQVl4Z6(-2037909304 ^ -2037917482), ResourceStrings.pIYcQVl4Z6(unchecked(-(-764587461)) ^ 764579291) },
            { ResourceStrings.pIYcQVl4Z6(-1821930794 << 2 ^ 1302203262), ResourceStrings.pIYcQVl4Z6(1077588923 ^ 1077580693) },
            { ResourceStrings.pIYcQVl4Z6(unchecked(-(255856655)) ^ -255864889), ResourceStrings.pIYcQVl4Z6(~-913767562 ^ 913759415) },
            { ResourceStrings.pIYcQVl4Z6(-1397845481 >> 1 ^ -698914557), ResourceStrings.pIYcQVl4Z6(145975736 ^ 145967614) }
                                                                       };
        #endregion
    }
}
