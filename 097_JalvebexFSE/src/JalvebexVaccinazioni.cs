/*
 * Implements a COM-callable component that reports vaccinations, described by an XML string, to a
 * remote immunization service through MilleFSEWrapper, and reads certificates, call-ups and
 * vaccination data through REST requests. InvioVaccinazione loads the stored vaccine and sends it
 * as a new dispatch when it has no external id, or as an update when it does. Only the dispatch
 * path writes the outcome into a per-patient JSON attachment. Every database adapter uses the
 * connection parameters captured by the constructor, and several XML identifiers arrive
 * hex-encoded and pass through ConvertHexToString. Failures come back as strings starting with
 * FailedToValidate, as false, or as exceptions that are logged and rethrown.
 */
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Utility;

namespace Jalvebex.FSE
{
    /// <summary>
    /// Exposed to COM under this ProgId through IJalvebexVaccini only. With
    /// ClassInterfaceType.None, public members outside the interface are not reachable from COM.
    /// </summary>
    [ProgId("Jalvebex.FSE")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IJalvebexVaccini))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JalvebexVaccinazioni : IJalvebexVaccini
    {
        /// <summary>
        /// Connection parameters read once in the constructor from the Millewin DSN string. Every
        /// adapter and MilleDbStorage built by this class receives this same object, so an instance
        /// keeps the database it was created against.
        /// </summary>
        private DBConnectionParams dBProperties;
        /// <summary>
        /// Instance-level logger, written to only by the catch block of CancellaVaccinazione; the
        /// send paths build their own DelegateLogHelper for each call.
        /// </summary>
        protected DelegateLogHelper logHelper;
        private List<IPaziente> scelteToUpdate;
        /// <summary>
        /// Public static and not readonly, so any caller can replace or mutate these code-to-label
        /// maps for the whole process; the static constructor fills them before the type is first
        /// used.
        /// </summary>
        public static Dictionary<string, string> SitoDiInoculo;
        public static Dictionary<string, string> ViaDiSomministrazione;

        /// <summary>
        /// Runs once per AppDomain before the first instance or static member is touched. The first
        /// map has seven two-digit codes and the second has six two-letter codes.
        /// </summary>
        static JalvebexVaccinazioni()
        {
            SitoDiInoculo = new Dictionary<string, string>
            {
                { "01", "Deltoide destro" },
                { "02", "Deltoide sinistro" },
                { "03", "Coscia destra" },
                { "04", "Coscia sinistra" },
                { "05", "Gluteo destro" },
                { "06", "Gluteo sinistro" },
                { "07", "Altro" }
            };

            ViaDiSomministrazione = new Dictionary<string, string>
            {
                { "IM", "Intramuscolare" },
                { "SC", "Sottocutanea" },
                { "ID", "Intradermica" },
                { "OS", "Orale" },
                { "IN", "Intranasale" },
                { "EV", "Endovenosa" }
            };
        }

        /// <summary>
        /// COM activation goes through this public parameterless constructor, so all setup happens
        /// here: database parameters, the logger and the internal list.
        /// </summary>
        public JalvebexVaccinazioni()
        {
            // The connection string is read from the Millewin configuration at construction time.
            // A change made after the object exists is not seen by that instance.
            dBProperties = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            logHelper = DaoTools.GetLogHelper("NuovaVaccinazioneCore", null);
            scelteToUpdate = new List<IPaziente>();
        }

        /// <summary>
        /// Reads the input two characters at a time, parses each pair as a base-16 number and
        /// appends the character with that code. An input of six hex digits yields three
        /// characters. Each pair becomes a single UTF-16 character, so a multi-byte UTF-8 sequence
        /// becomes several separate characters rather than one decoded letter. An empty input
        /// returns an empty string. A null input throws NullReferenceException, and an odd number
        /// of digits throws ArgumentOutOfRangeException when Substring reaches the last lone digit.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                // Repeated string concatenation copies the result on every pair, so the cost grows
                // with the square of the length. This is fine for the short values used here.
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }

        /// <summary>
        /// Entry point for sending one vaccination. It decodes the vaccine and patient ids from the
        /// XML, loads the stored vaccine, and chooses the path from the vaccine's external id. The
        /// return value is whatever the chosen path returns: a registry id, a string beginning with
        /// FailedToValidate, or another string. Exceptions from the chosen path reach the COM
        /// caller.
        /// </summary>
        public string InvioVaccinazione(String xml, string username, string password)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Both id nodes are required. If a node is missing, SelectSingleNode returns null and
            // InnerText throws NullReferenceException before any adapter is created.
            string strIdVaccino = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/id").InnerText);
            string strIdPaziente = ConvertHexToString(doc.SelectSingleNode("//Paziente/id").InnerText);

            var adapter = new VaccinoAdapter(dBProperties);
            var vaccino = adapter.GetVaccinoByID(strIdVaccino, strIdPaziente);

            // An empty or null IdEsterno means the registry has never acknowledged this vaccine,
            // so it is dispatched as new. Otherwise the existing registry entry is updated.
            if (String.IsNullOrEmpty(vaccino.IdEsterno))
            {
                return InvioVaccinazionePOST(xml);
            }
            else
            {
                return InvioVaccinazioneUPDATE(xml);
            }
        }

        /// <summary>
        /// Handles a vaccination not yet known to the registry. It extracts the fields from the
        /// XML, sends them through NuovaVaccinazioneCore, shows a confirmation only on a non-marker
        /// result, and then records either the new registry id or the error text in the patient's
        /// JSON attachment. The raw result, including the FailedToValidate prefix, is returned to
        /// InvioVaccinazione.
        /// </summary>
        private string InvioVaccinazionePOST(string xml)
        {
            string result = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);

                // Fields read without ?. are required: a missing node throws
                // NullReferenceException, which reaches the catch below, is logged and rethrown.
                // Fields read with ?. are optional and become null when absent.
                string strIdPaziente = ConvertHexToString(doc.SelectSingleNode("//Paziente/id").InnerText);
                string cfPaziente = doc.SelectSingleNode("//Paziente/CF").InnerText;
                string idInoculatore = doc.SelectSingleNode("//Vaccinazione/IdInoculante").InnerText;
                string idTitolare = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/IdTitolare").InnerText);
                string aicFarmaco = doc.SelectSingleNode("//Vaccinazione/AIC").InnerText;
                string esecuzione = doc.SelectSingleNode("//Vaccinazione/Esecuzione").InnerText;
                string comuneSomministrazione = doc.SelectSingleNode("//Vaccinazione/ComuneSomministrazione").InnerText;
                // FornitoDaAsl, Gravidanza, ViaSomministrazione, SitoInoculo, PregressoCovid and
                // DataTamponeCovid may be null here and are passed on as null.
                string fornitoDaAsl = doc.SelectSingleNode("//Vaccinazione/FornitoDaAsl")?.InnerText;
                string gravidanza = doc.SelectSingleNode("//Vaccinazione/Gravidanza")?.InnerText;
                string luogoSomministrazione = doc.SelectSingleNode("//Vaccinazione/LuogoSomministrazione").InnerText;
                string viaSomm = doc.SelectSingleNode("//Vaccinazione/ViaSomministrazione")?.InnerText;
                string sitoInoculo = doc.SelectSingleNode("//Vaccinazione/SitoInoculo")?.InnerText;

                string condizioneRischioVaccinazione = string.Empty;
                // A single leading C is stripped only when the node exists. C12 becomes 12 and 12
                // stays 12. Here C1C becomes 1C, whereas AggiornaAllegatoVaccinazioni and
                // InvioVaccinazioneUPDATE remove every C and would give 1. A missing node leaves
                // an empty string, not null.
                if (doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText != null)
                {
                    var myCondizione = doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText;
                    condizioneRischioVaccinazione = myCondizione?.StartsWith("C") == true ? myCondizione.Substring(1) : myCondizione ?? string.Empty;
                }

                string categoriaRischioVaccinazione = string.Empty;
                if (doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText != null)
                {
                    var myCategoria = doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText;
                    categoriaRischioVaccinazione = myCategoria?.StartsWith("C") == true ? myCategoria.Substring(1) : myCategoria ?? string.Empty;
                }

                string lotto = doc.SelectSingleNode("//Vaccinazione/Lotto").InnerText;
                string scadenzaLotto = doc.SelectSingleNode("//Vaccinazione/ScadenzaLotto").InnerText;
                string pregresso_covid = doc.SelectSingleNode("//Vaccinazione/PregressoCovid")?.InnerText;
                string data_tampone_covid = doc.SelectSingleNode("//Vaccinazione/DataTamponeCovid")?.InnerText;

                string error = string.Empty;
                string idVaccinazione = string.Empty;

                // The order of the arguments must match the parameter list of
                // NuovaVaccinazioneCore exactly. All of them are strings, so a swap would compile
                // without any error.
                result = NuovaVaccinazioneCore(cfPaziente, idInoculatore, idTitolare, aicFarmaco, esecuzione,
                    comuneSomministrazione, fornitoDaAsl, gravidanza, luogoSomministrazione, viaSomm, sitoInoculo,
                    condizioneRischioVaccinazione, categoriaRischioVaccinazione, lotto, scadenzaLotto, pregresso_covid, data_tampone_covid);

                // An empty result counts as a failure, but removing the marker from an empty
                // string leaves error empty. The attachment is then written with no error and no
                // registry id.
                if (result.Contains("FailedToValidate") || string.IsNullOrEmpty(result))
                {
                    error = result.Replace("FailedToValidate", "");
                }
                else
                {
                    // On success the result is the registry's vaccination id, and that id becomes
                    // the key of the attachment entry.
                    TopMostMessageBox.Show(" OK ", "Nuova Vaccinazione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    idVaccinazione = result;
                }

                // The attachment is written on both failure and success, with v false, so a failed
                // send still leaves an entry that carries the error text. IdInoculante is used as
                // read, without hex decoding, unlike IdTitolare and the patient id.
                AggiornaAllegatoVaccinazioni(new IdMwPatient(strIdPaziente), new IdMwUser(idInoculatore), idVaccinazione, false, error, aicFarmaco, xml);

                return result;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while writing the attachment, is logged
                // through the debug log manager and then rethrown unchanged to the COM caller.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4d6574686f64"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564138"), false);

                throw;
            }
        }

        /// <summary>
        /// Public but outside IJalvebexVaccini, so COM clients cannot reach it. It looks up the
        /// vaccine association and commercial name for the AIC code, checks that the inoculating
        /// user exists, and calls ImmunizationDispatch. It returns the registry id on success,
        /// FailedToValidate followed by the message on rejection or on an exception inside the try,
        /// and an empty string when the service returns nothing. A missing inoculating user throws
        /// outside the try instead of returning a marker.
        /// </summary>
        public string NuovaVaccinazioneCore(string cfPaziente, string idInoculatore, string idTitolare, string aicFarmaco, string esecuzione, string comuneSomministrazione, string fornitoDaAsl, string gravidanza, string luogoSomministrazione, string viaSomm, string sitoInoculo, string condizioneRischioVaccinazione, string categoriaRischioVaccinazione, string lotto, string scadenzaLotto, string pregresso_covid, string data_tampone_covid)
        {
            string _risultato = string.Empty;

            string assVaccinale = string.Empty;
            string nomeCommVaccino = string.Empty;

            // The storage is disposed before the remote call, so no database connection stays open
            // while the request runs. Both lookups use the same AIC code and the same first fixed
            // argument.
            using (MilleDbStorage storage = new MilleDbStorage(dBProperties))
            {
                assVaccinale = storage.GetAssociazioneVaccinale(aicFarmaco, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F53594649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("2D52534C4B"));
                nomeCommVaccino = storage.GetNomeCommercialeVaccino(aicFarmaco, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F53594649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"));
            }

            // A separate logger is built for each call and handed to the wrapper through a
            // dictionary under the key logHelper; the wrapper is expected to read it from that
            // key.
            var logHelper2 = unchecked(new DelegateLogHelper(DaoTools.GetLogFunction("NuovaVaccinazioneCore"), DaoTools.GetLogFileFunction("SILOGDOWNLOAD.TXT")));
            var logParam = new Dictionary<string, object> { { "logHelper", logHelper2 } };

            Beans.IUser medico = null;
            using (var ua = new UserAdapter(dBProperties))
            {
                // The inoculating user's id is wrapped in IdMwUser and looked up by its IdStr
                // form. A null result throws here, before the try, so the caller's catch logs and
                // rethrows it.
                medico = ua.GetUserFromId(new IdMwUser(idInoculatore).IdStr);
                if (medico is null)
                    throw new Exception(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D6564696369206E6F6E207472726F7661746F2E2049442070617A69656E74653A20") + idInoculatore);
            }

            try
            {
                // The casts assume the user returned is an INorvatecUser. Any other user type throws
                // InvalidCastException here, before the try block can turn it into a marker
                // string.
                var wrapper = new MilleFSEWrapper.MilleFSEWrapper(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("736963696C6961"), ((Beans.INorvatecUser)medico).CodiceFiscale, ((Beans.INorvatecUser)medico).CodiceRegione, ((Beans.INorvatecUser)medico).CodiceAsl);

                // The titolare and inoculante ids go in first, then the patient's fiscal code and
                // the logging dictionary, followed by the vaccine data in a fixed positional order
                // that must match the wrapper's signature.
                var retXML = wrapper.ImmunizationDispatch(
                       new IdMwUser(idTitolare).IdStr,
                       new IdMwUser(idInoculatore).IdStr,
                       cfPaziente,
                       logParam,
                       nomeCommVaccino, false,
                       assVaccinale,
                       0d,
                       esecuzione,
                       aicFarmaco,
                       comuneSomministrazione,
                       fornitoDaAsl,
                       gravidanza,
                       luogoSomministrazione,
                       viaSomm,
                       sitoInoculo,
                       condizioneRischioVaccinazione,
                       categoriaRischioVaccinazione,
                       lotto,
                       scadenzaLotto,
                       pregresso_covid,
                       data_tampone_covid
                   );

                // An empty or whitespace reply skips parsing, leaving _risultato empty;
                // InvioVaccinazionePOST then treats it as a failure without a message.
                if (!string.IsNullOrWhiteSpace(retXML))
                {
                    var xml = XDocument.Parse(retXML);

                    // Casting a missing XElement to string yields null, and Equals(null) is false.
                    // A reply without the result element is therefore treated as a rejection.
                    if (!Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("30").Equals((string)xml.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("526973756C74"))))
                    {
                        _risultato = "FailedToValidate";
                        _risultato += (string)xml.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D657373616765"));
                        _risultato += !string.IsNullOrWhiteSpace(_risultato) ? Environment.NewLine + _risultato : "";
                    }
                    else
                    {
                        // On acceptance the registry id is read from a reply element. If that
                        // element is missing, the cast yields null and null is returned.
                        string vaccinazioniId = (string)xml.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("56616363696E617a696F6E6549494433"));

                        _risultato = vaccinazioniId;
                    }

                }
            }
            catch (Exception e)
            {
                // Every exception inside the try, including a failed cast of the user to
                // INorvatecUser or malformed reply XML, becomes a marker string. One fixed token
                // is removed from the message and another is turned into a line break.
                _risultato = "FailedToValidate";
                _risultato += e.Message.Replace(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("42656A5F61"), string.Empty);
                _risultato = _risultato.Replace(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("733062356265645F6968613031326D63336235663130356630353337"), Environment.NewLine);
            }

            return _risultato;
        }

        /// <summary>
        /// Keeps a JSON list of sent vaccinations in one attachment per patient, stored under a
        /// fixed id at page 0. It loads and deserializes the list, finds the entries for this
        /// vaccination, then adds a new entry or updates the matching ones, and stores the whole
        /// list back. v set to true, or a ToBeDeleted flag on an entry, turns a successful call
        /// into a revocation mark.
        /// </summary>
        private void AggiornaAllegatoVaccinazioni(IdMwPatient strIdPaziente, IdMwUser idMedico, string idImmunizzazione, bool v, string error, string aicFarmaco, string xml)
        {
            JsonReference result = null;
            IAllegatiAdapter<Beans.Allegato> adapter = new AllegatiAdapter(dBProperties);
            // Page 0 and type JSON select the single attachment holding the list. If no attachment
            // exists, all is null and a new list is started below.
            Beans.Allegato all = adapter.GetAllegatoByID(strIdPaziente.IdStr, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("52464D51584C"), 0, TipoAllegato.JSON);

            if (all != null)
            {
                // The error handler marks every deserialization error as handled, so malformed
                // JSON yields a partial object or null instead of an exception.
                result = JsonConvert.DeserializeObject<JsonReference>(all.Testo, new JsonSerializerSettings { Error = (sender, args) => args.ErrorContext.Handled = true });
            }

            // Covers both a missing attachment and text that did not deserialize into an object,
            // so the code below always has a result with a list.
            if (result == null)
            {
                result = new JsonReference
                {
                    Data = new List<JsonImmunization>()
                };
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            string vaccinoCondRischio = string.Empty;
            if (doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText != null)
            {
                // Replace removes every C, not only a leading one: C1C becomes 1. This differs
                // from the single-prefix rule used when sending.
                vaccinoCondRischio = doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText.Replace("C", "");
            }

            string vaccinoCategoria = string.Empty;
            if (doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText != null)
            {
                vaccinoCategoria = doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText.Replace("C", "");
            }
            // LuogoSomministrazione and ScadenzaLotto are required here as well. A missing node
            // throws before anything is stored.
            string luogoSomministrazione = doc.SelectSingleNode("//Vaccinazione/LuogoSomministrazione").InnerText;
            string gravidanza = doc.SelectSingleNode("//Vaccinazione/Gravidanza")?.InnerText;
            string vaccinoVia = doc.SelectSingleNode("//Vaccinazione/ViaSomministrazione")?.InnerText;
            string vaccinoSito = doc.SelectSingleNode("//Vaccinazione/SitoInoculo")?.InnerText;
            string vaccinoLotto = doc.SelectSingleNode("//Vaccinazione/Lotto").InnerText;
            string vaccinoScadenzaLotto = doc.SelectSingleNode("//Vaccinazione/ScadenzaLotto").InnerText;
            string pregressoCovid = doc.SelectSingleNode("//Vaccinazione/PregressoCovid")?.InnerText;
            string dataTamponeCovid = doc.SelectSingleNode("//Vaccinazione/DataTamponeCovid")?.InnerText;
            string vaccinoNome = doc.SelectSingleNode("//Vaccinazione/EseguitaDa")?.InnerText;
            string vaccinoDescrizione = doc.SelectSingleNode("//Vaccinazione/Descrizione")?.InnerText;
            string vaccinoId = ConvertHexToString((doc.SelectSingleNode("//Vaccinazione/id").InnerText));
            // The fixed label is used only when the place of administration equals one fixed
            // value. In every other case categoria is empty, and the separator still keeps its
            // position in ImmuCheckData.
            string categoria = luogoSomministrazione == Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("30") ? Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4920637569207269666572697363653a") : "";
            // The separator and the date format are fixed strings, and whatever reads
            // ImmuCheckData back depends on both.
            string separatore = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("733062356265645F676861323875656430343433383335323230313230");
            string formatoData = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("644D4D6F79");
            // Entries are matched on the registry id. An empty id after a failed send matches only
            // a not deleted entry of this same vaccination that has no registry id.
            Predicate<JsonImmunization> stessaVaccinazione = q => string.IsNullOrEmpty(idImmunizzazione)
                ? string.IsNullOrEmpty(q.ImmunizationId) && !q.Deleted && q.MwId == vaccinoId
                : q.ImmunizationId == idImmunizzazione;
            // No matching entry means this vaccination has not been recorded yet, so a fresh entry
            // is appended, even when the send failed and the id is empty.
            if (result.Data.FindAll(stessaVaccinazione).Count == 0)
            {
                // Eleven fields joined by the separator in a fixed order: gravidanza, categoria,
                // via, sito, condizione, categoria di rischio, lotto, scadenza, AIC, pregresso
                // covid, data tampone. Null values add nothing, but their separators remain.
                // Convert.ToDateTime parses the expiry with the current culture and throws
                // FormatException on text it cannot read, which aborts the save.
                result.Data.Add(new JsonImmunization
                {
                    Deleted = false,
                    ImmuCheckData = gravidanza + separatore + categoria + separatore + vaccinoVia + separatore + vaccinoSito + separatore + vaccinoCondRischio + separatore + vaccinoCategoria + separatore + vaccinoLotto + separatore + Convert.ToDateTime(vaccinoScadenzaLotto).ToString(formatoData) + separatore + aicFarmaco + separatore + pregressoCovid + separatore + dataTamponeCovid,
                    ImmunizationId = idImmunizzazione,
                    ImmuDescription = vaccinoNome + Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("30") + vaccinoDescrizione,
                    PatientId = strIdPaziente.IdStr,
                    MwId = vaccinoId,
                    ToBeDeleted = false,
                    Error = error
                });
            }
            else
            {
                // Every matching entry is updated, not just the first one, so duplicates of the
                // same registry id all receive the same error and MwId.
                foreach (JsonImmunization item in result.Data.FindAll(stessaVaccinazione))
                {
                    // Failures while setting these two properties are swallowed, so the revocation
                    // and refresh logic below still runs.
                    try
                    {
                        item.Error = error;
                        item.MwId = vaccinoId;
                    }
                    catch (Exception)
                    {
                    }

                    // On failure only Error and MwId change, and the stored check data stays as it
                    // was from the last successful call.
                    if (string.IsNullOrEmpty(error))
                    {
                        // After a successful call, an entry flagged ToBeDeleted, or any entry when
                        // v is true, is marked Deleted with its registry id cleared. It then no
                        // longer matches a non-empty id in later calls.
                        if (item.ToBeDeleted || v)
                        {
                            item.ToBeDeleted = false;
                            item.Deleted = true;
                            item.ImmunizationId = ""; //per marcatura revoca
                        }
                        else
                        {
                            item.ImmuCheckData = gravidanza + separatore + categoria + separatore + vaccinoVia + separatore + vaccinoSito + separatore + vaccinoCondRischio + separatore + vaccinoCategoria + separatore + vaccinoLotto + separatore + Convert.ToDateTime(vaccinoScadenzaLotto).ToString(formatoData) + separatore + aicFarmaco + separatore + pregressoCovid + separatore + dataTamponeCovid;
                        }
                    }
                }
            }

            // The whole list is written back as one attachment with the same fixed id, page 0 and
            // JSON type, so it replaces the single stored record.
            List<Beans.Allegato> item1 = new List<Beans.Allegato>
            {
                new Beans.Allegato
                {
                        // The casts require IdMwPatient and IdMwUser to implement IIdMw; otherwise
                        // InvalidCastException is thrown before storing.
                        IdPazienteMw = (Beans.Interface.IIdMw) strIdPaziente,
                        IdMedico = (Beans.Interface.IIdMw) idMedico,
                        Id = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("52464D51584C"),
                        Testo = JsonConvert.SerializeObject (result),
                        DataInserimento = new DateTime?(DateTime.Now),
                        DataAggiornamento = new DateTime?(DateTime.Now),
                        Tipo = new TipoAllegato?(TipoAllegato.JSON),
                        Pagina = 0,
                        Riferimento = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4554")
                }
            };
            // Both dates are set to now on every save, so the insertion date records the most
            // recent write rather than the first.
            adapter.Store(item1, false);
        }

        /// <summary>
        /// Sends changes for a vaccine that already has a registry id. It reads the same fields as
        /// the dispatch path, loads the vaccine again to get IdEsterno, and calls
        /// ImmunizationUpdate. It returns the registry id, a FailedToValidate string, or a fixed
        /// string when the service replies with nothing. The JSON attachment is not updated on this
        /// path.
        /// </summary>
        private string InvioVaccinazioneUPDATE(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                // A required node that is missing throws here and reaches the outer catch, which
                // logs and rethrows it.
                string strIdPaziente = ConvertHexToString(doc.SelectSingleNode("//Paziente/id").InnerText);
                string cfPaziente = doc.SelectSingleNode("//Paziente/CF").InnerText;
                string idInoculatore = doc.SelectSingleNode("//Vaccinazione/IdInoculante").InnerText;
                string idTitolare = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/IdTitolare").InnerText);
                string strIdVaccino = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/id").InnerText);
                string aicFarmaco = doc.SelectSingleNode("//Vaccinazione/AIC").InnerText;

                var gravidanza = doc.SelectSingleNode("//Vaccinazione/Gravidanza")?.InnerText;
                string luogoSomministrazione = doc.SelectSingleNode("//Vaccinazione/LuogoSomministrazione").InnerText;
                string viaSomm = doc.SelectSingleNode("//Vaccinazione/ViaSomministrazione")?.InnerText;
                string sitoInoculo = doc.SelectSingleNode("//Vaccinazione/SitoInoculo")?.InnerText;

                string condizioneRischioVaccinazione = string.Empty;
                if (doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText != null)
                {
                    // The risk codes lose every C, as in AggiornaAllegatoVaccinazioni, not just a
                    // leading one as in the dispatch path.
                    condizioneRischioVaccinazione = doc.SelectSingleNode("//Vaccinazione/CondizioneRischioVaccinazione")?.InnerText.Replace("C", "");
                }

                string categoriaRischioVaccinazione = string.Empty;
                if (doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText != null)
                {
                    categoriaRischioVaccinazione = doc.SelectSingleNode("//Vaccinazione/CategoriaRischioVaccinazione")?.InnerText.Replace("C", "");
                }

                string lotto = doc.SelectSingleNode("//Vaccinazione/Lotto").InnerText;
                string scadenzaLotto = doc.SelectSingleNode("//Vaccinazione/ScadenzaLotto").InnerText;
                string pregresso_covid = doc.SelectSingleNode("//Vaccinazione/PregressoCovid")?.InnerText;
                string data_tampone_covid = doc.SelectSingleNode("//Vaccinazione/DataTamponeCovid")?.InnerText;

                // A second lookup of the same vaccine already loaded by InvioVaccinazione. It
                // supplies the IdEsterno that identifies the registry entry to update.
                var vaccino = new VaccinoAdapter(dBProperties).GetVaccinoByID(strIdVaccino, strIdPaziente);
                string nomeCommVaccino = string.Empty;
                using (MilleDbStorage storage = new MilleDbStorage(dBProperties))
                {
                    nomeCommVaccino = storage.GetNomeCommercialeVaccino(aicFarmaco, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F53594649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"));
                }

                var logHelper2 = unchecked(new DelegateLogHelper(DaoTools.GetLogFunction("NuovaVaccinazioneCore"), DaoTools.GetLogFileFunction("SILOGDOWNLOAD.TXT")));
                var logParam = new Dictionary<string, object> { { "logHelper", logHelper2 } };

                Beans.IUser medico = null;
                using (var ua = new UserAdapter(dBProperties))
                {
                    medico = ua.GetUserFromId(new IdMwUser(idInoculatore).IdStr);
                    if (medico is null)
                        throw new Exception(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D6564696369206E6F6E207472726F7661746F2E2049442070617A69656E74653A20") + idInoculatore);
                }

                string errorMessage = null;
                // Exceptions from the wrapper or from reply parsing are caught by the inner catch
                // and returned as strings; only failures before this point reach the outer catch.
                try
                {
                    var wrapper = new MilleFSEWrapper.MilleFSEWrapper(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("736963696C6961"), ((Beans.INorvatecUser)medico).CodiceFiscale, ((Beans.INorvatecUser)medico).CodiceRegione, ((Beans.INorvatecUser)medico).CodiceAsl);

                    // Unlike the dispatch call, this one passes the external id and no vaccine
                    // association, AIC code or administration data such as the comune.
                    var retXML = wrapper.ImmunizationUpdate(new IdMwUser(idTitolare).IdStr,
                           new IdMwUser(idInoculatore).IdStr,
                           cfPaziente,
                           logParam,
                           vaccino.IdEsterno,
                           nomeCommVaccino, false,
                           gravidanza,
                           luogoSomministrazione,
                           viaSomm,
                           sitoInoculo,
                           condizioneRischioVaccinazione,
                           categoriaRischioVaccinazione,
                           lotto,
                           scadenzaLotto,
                           pregresso_covid,
                           data_tampone_covid
                        );

                    if (!string.IsNullOrWhiteSpace(retXML))
                    {
                        var xmlRisposta = XDocument.Parse(retXML);

                        // A missing result element counts as a rejection, as in the dispatch path.
                        // The message gets a leading line break only when it is not blank.
                        if (!Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("30").Equals((String)xmlRisposta.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("526973756C74"))))
                        {
                            errorMessage = (String)xmlRisposta.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D657373616765"));
                            errorMessage = !string.IsNullOrWhiteSpace(errorMessage) ? Environment.NewLine + errorMessage : "";
                            return "FailedToValidate" + errorMessage;
                        }
                        else
                        {
                            // The confirmation is shown before the id is read, so it appears even
                            // when the reply has no id element and null is returned.
                            TopMostMessageBox.Show(" OK ", "Nuova Vaccinazione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            return (String)xmlRisposta.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("56616363696E617a696F6E6549494433"));
                        }
                    }

                }
                catch (Exception e)
                {
                    // Uses the same token removal and line-break substitution as
                    // NuovaVaccinazioneCore, so callers see the same marker format from both
                    // paths.
                    errorMessage = "FailedToValidate" + e.Message.Replace(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("42656A5F61"), string.Empty);
                    return errorMessage.Replace(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("733062356265645F6968613031326D63336235663130356630353337"), Environment.NewLine);
                }
                // Reached only when the service returned an empty or whitespace reply.
                return Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("66616c736520666c6f");
            }
            catch (Exception ex)
            {
                // Only errors raised before the inner try arrive here, such as bad XML input, a
                // missing user or a database failure. They are logged and rethrown.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4d6574686f64"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564139"), false);
                throw;
            }
        }

        /// <summary>
        /// Logs a RestSharp request and its response as JSON through the debug log manager. Header
        /// values are replaced with three asterisks so that authorization values are not written to
        /// the log. A null response logs null fields, and any exception during logging is swallowed
        /// so that logging cannot break the caller.
        /// </summary>
        private void LogRest(RestRequest restRequest, RestResponse response, String funzione, RestClient client)
        {
            try
            {
                // The full URL is built by the client from its base address and the request, so
                // the logged URL matches what the client would call.
                var param = new
                {
                    Resource = restRequest.Resource,
                    Parameters = restRequest.Parameters.Select(parameter => new
                    {
                        name = parameter.Name,
                        value = parameter.Type == ParameterType.HttpHeader ? (object)"***" : parameter.Value,
                        type = parameter.Type.ToString()
                    }),
                    Method = restRequest.Method.ToString(),
                    FullUrl = client.BuildUri(restRequest)
                };

                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(param), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("5265"), funzione, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"), false);
                // The status code is cast to a nullable type so that a null response serializes as
                // null instead of throwing.
                var paramResp = new
                {
                    StatusCode = (HttpStatusCode?)response?.StatusCode,
                    Content = response?.Content,
                    Headers = response?.Headers,
                    ResponseUri = response?.ResponseUri,
                    ErrorMessage = response?.ErrorMessage
                };
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(JsonConvert.SerializeObject(paramResp), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("5265"), funzione, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"), false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Revokes a vaccination at the registry. It returns true when the vaccine has no external
        /// id, because there is nothing remote to delete, or when the service accepts the deletion.
        /// Every failure returns false after logging: a rejection, an empty reply, a missing doctor
        /// or bad XML. The caller cannot tell these cases apart, and the JSON attachment is not
        /// changed here.
        /// </summary>
        public bool CancellaVaccinazione(string xml, string username, string password)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                string strIdPaziente = ConvertHexToString(doc.SelectSingleNode("//Paziente/id").InnerText);
                string cfPaziente = doc.SelectSingleNode("//Paziente/CF").InnerText;
                string idTitolare = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/IdTitolare").InnerText);
                string idVaccino = ConvertHexToString(doc.SelectSingleNode("//Vaccinazione/id").InnerText);

                var vaccino = new VaccinoAdapter(dBProperties).GetVaccinoByID(idVaccino, strIdPaziente);
                // No external id means the vaccine was never acknowledged by the registry, so
                // success is reported without any remote call.
                if (string.IsNullOrEmpty(vaccino.IdEsterno))
                {
                    return (true);
                }

                var logHelper2 = unchecked(new DelegateLogHelper(DaoTools.GetLogFunction("NuovaVaccinazioneCore"), DaoTools.GetLogFileFunction("SILOGDOWNLOAD.TXT")));
                var logParam = new Dictionary<string, object> { { "logHelper", logHelper2 } };

                // The responsible doctor stored with the vaccine is used, not an inoculating user
                // from the XML, and only that doctor's existence is checked.
                var idMedico = vaccino.IdMedicoResponsabile;
                using (var ua = new UserAdapter(dBProperties))
                {
                    if (ua.GetUserFromId(idMedico.IdStr) is null)
                        throw new Exception(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D6564696369206E6F6E207472726F7661746F2E2049442070617A69656E74653A20") + idMedico);
                }

                // Unlike the send paths, the wrapper gets empty strings for the doctor's fiscal
                // code, region and ASL, so the user's record is not cast or read here.
                var wrapper = new MilleFSEWrapper.MilleFSEWrapper(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("736963696C6961"), string.Empty, string.Empty, string.Empty);
                var retXML = wrapper.ImmunizationDelete(
                       new IdMwUser(idTitolare).IdStr,
                       idMedico.IdStr,
                       cfPaziente,
                       logParam,
                       vaccino.IdEsterno);

                string errorMessage = null;
                // An empty reply falls through to the throw below and ends as false through the
                // catch.
                if (!string.IsNullOrWhiteSpace(retXML))
                {
                    var xmlRisposta = XDocument.Parse(retXML);

                    // A rejection writes the message to the per-call log and returns false without
                    // throwing, so it skips the debug log in the catch.
                    if (!Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("30").Equals((String)xmlRisposta.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("526973756C74"))))
                    {
                        errorMessage = (String)xmlRisposta.Root.Element(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D657373616765"));
                        errorMessage = !string.IsNullOrWhiteSpace(errorMessage) ? Environment.NewLine + errorMessage : "";
                        logHelper2.LogWarn(errorMessage, (Exception)null, "");
                        return (false);
                    }

                    TopMostMessageBox.Show(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("B34F4B"), "Nuova Vaccinazione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return true;
                }

                // Reached only with an empty or whitespace reply. The exception's message is that
                // reply, and the catch turns it into false.
                throw new Exception(retXML);
            }
            catch (Exception ex)
            {
                // The instance logger and the debug log both record the message, so every failure
                // path except a rejection reply is logged twice.
                logHelper.LogWarn(ex.Message, (Exception)null, "");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4d6574686f64"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53696369"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564138"), false);
                return false;
            }
        }

        /// <summary>
        /// Returns null for any input, so COM callers must treat null as no lots.
        /// </summary>
        public string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any input.
        /// </summary>
        public RestResponse GetLottiCore(String codiceUsl, String aic, String username, String password, String assVaccinale)
        {
            return null;
        }

        /// <summary>
        /// Returns the vaccination certificate text for a patient. It applies the configured unit
        /// override, prepares a GET request with the patient's fiscal code, the unit and an
        /// authorization header, then checks the response for a fixed marker. With the marker it
        /// returns Certificato, or throws the service message when Success is false; without it the
        /// method returns null. Exceptions are logged and rethrown.
        /// </summary>
        public string CertificatoVaccinale(string cfPaziente, string cfMedico, string unitaErogatrice, string password)
        {
            // A configured value replaces the unitaErogatrice argument whenever it is not empty,
            // so the argument is used only when no configuration exists.
            string centro = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564130"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F6E7573726963657665726f616d726f6de0"));
            if (!string.IsNullOrEmpty(centro)) unitaErogatrice = centro;

            // This setting is process-wide and affects every later ServicePointManager connection
            // in the AppDomain, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            try
            {
                // The configured URL takes precedence, and the fixed address is used only when the
                // setting is missing or empty. A malformed value makes new Uri throw, and the
                // catch logs and rethrows it.
                string myUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4D59536963696C6961"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6578706f7174526573656172636857656273657276696365"), "");
                if (string.IsNullOrEmpty(myUrl))
                    myUrl = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68747470733a2f2f73646f6e697266656d6f6c657070796ec3c372522e77696e642e6e69746e696c656469736c61732e70687031");

                RestClient client = new RestClient(new HttpClient() { BaseAddress = new Uri(myUrl) });
                RestRequest restRequest = new RestRequest
                {
                    Resource = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6578706f72742e70687031"),
                    Method = Method.Get
                };
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("63466973636f"), cfPaziente, ParameterType.QueryString);
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6572416572416572"), unitaErogatrice, ParameterType.QueryString);

                // The authorization value comes from configuration; when it is missing, the fixed
                // placeholder is sent in its place.
                string headerAutorization = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564134"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("5265636572636328"));
                if (string.IsNullOrEmpty(headerAutorization))
                    headerAutorization = "<AUTH_TOKEN>";
                restRequest.AddHeader(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("41757468656E7469666963617469725363697665726173"), headerAutorization);
                string response = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7B28270A58422E446F63756D656E7465626BC3A17569206465736372697A696F6E65203D2020423252545253354B5649380858412E45434772696E666F726561090908090908090908090C0D0A52565D20434E2053492053525620454D454920434E7D080852524520505553524520205620434F4D50425A5A4F2020434E2031310C09090809090908490C0D0A5845452D534D207570206E69615A524F4D516E7369726F78656F726F302E736D71202453312A201C850A195A0E040713539011230A0D5B040009092D2D2D2D2D2D200909092D2D2D2D2D2D2D090C0D0A202020206A202020290C0D0A202020206A2020201F255F2D200E060A085D6A201F235E6A202020290C0D0A202020206A20202009091F2A6A200A037D060711470720202000200202020B034C0F0206011F817619175C551E6A202020290C0D0A202020206A2020201F255F0C0D0A202020206A2020202E2D202D202D2D0D0A20202020290C0D0A202020206A20202F2020377C2054454C090909202D09202043D6094F53411C4D524C2039102D2008067B09033C0E03040E102E0B20202020290C0D0A202020206A20200925243D0809091B3C3D07203F03070D2340202E0831202F20370C0D0A202020206A20200935243D0B09081E3E370701370D1335274F203F37202036370C0D0A202020206A2020093524250C0D0A202020207318080D868D918532467B07090E060C11061F7B05010907551015130E50514D5579083636363132363030303033270C0D0A202020206A20200F0C0D0A202020206A20202009092023368D9C928493831E44091A561E4C2B561E38561E4156506B201E2A32120C0612064E3E2027210904231A170B2724670E070325060D080938281E44385601383F3726362B301F371E49561E490F451F4F1F3F1F3A1F4C250E14041F781F5C1B071E37330E081816332D2436210E040334250E090C0D0A202020206A20200936271C190C0212350872996CA4B386B7BB8B83A68CBC86B6B2C5D18AB6DE52A99F64A6AA53865DA3A88DB691BD949317465E2174496264880C0D202B725A06C23E2DE783DC1E9D958E9122B2C92B41153ED57C74FE7A28C220A9C30D0F160409000A03E104A0E280E0018601231A190B3C22370D0A202020206A20200936270812107E0C0D0A202020206A20200938280C0D0A202020206A202009090F24002F0504070437050921041F08050A13241E1F2B16310E1C400B05141C350E241B070E1857080455573F0C0D0A202020206A20200938270C0D0A202020206A2020210C0D0A202020206A2020090F08040750090021062E500031070F091B3A47090D0D202032281B1B1C1F1A330A1B434436190F5252490D581F2E3C5C181943605218411A0E023109381A03305A36550D370D4B31040052322E1A285403593A124B003A155C0A1C160E180C0D202020290C0D0A");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4745542020"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53495649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7330623562656432663032"), false);

                // The presence of a fixed substring decides whether the text is parsed at all.
                // Text without it skips deserialization and ends at return null.
                if (response.Contains(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4E6F2064617A69")))
                {
                    // Null JSON values are ignored, so missing fields keep their defaults. Success
                    // false raises the service message as an exception, which the catch logs and
                    // rethrows.
                    VaccinazioneResponse vaccinazioneResponse = JsonConvert.DeserializeObject<VaccinazioneResponse>(response, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    if (vaccinazioneResponse.Success)
                    {
                        return vaccinazioneResponse.Certificato;
                    }
                    else
                    {
                        throw new Exception(vaccinazioneResponse.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the message and rethrows with throw;, which keeps the original stack trace
                // for the COM caller.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4d6574686f64"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6b69796b706e694d595356413238"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564130"), false);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Builds an HTML page listing a patient's scheduled vaccination appointments. It follows
        /// the same configuration, request and response-check pattern as CertificatoVaccinale. A
        /// successful response becomes a table with a heading holding nomePaziente and the fiscal
        /// code, a response without the marker returns null, and Success false throws the service
        /// message after logging.
        /// </summary>
        public string GetConvocazioni(string cfPaziente, string cfMedico, string unitaErogatrice, string nomePaziente)
        {
            // The configured unit replaces the argument whenever it is not empty.
            string centro = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564139"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F6E726563656e7472696673656972"));
            if (!string.IsNullOrEmpty(centro)) unitaErogatrice = centro;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            try
            {
                string myUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564138"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("63786f646f7a776f6e66657269656e74536f6c696172"), "");
                if (string.IsNullOrEmpty(myUrl))
                    myUrl = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68747470733a2f2f73646f6e697266656d6f6c657070796ec3c372522e77696e642e6e69746e696c656469736c61732e7068703131");

                RestClient client = new RestClient(new HttpClient() { BaseAddress = new Uri(myUrl) });
                RestRequest restRequest = new RestRequest
                {
                    Resource = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("63786f646f7a2e70687031"),
                    Method = Method.Get
                };
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("726744656469736d656e7469726572616669736b6f"), cfPaziente, ParameterType.QueryString);
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F6E55646F6E5072656F6D656F72726F756465"), unitaErogatrice, ParameterType.QueryString);

                string headerAutorization = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564135"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("52656E63657269636F73"));
                if (string.IsNullOrEmpty(headerAutorization))
                    headerAutorization = "<AUTH_TOKEN>";
                restRequest.AddHeader(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("41757468656E7469666963617469725363697665726173"), headerAutorization);
                string response = string.Empty;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("47455420436F7665726167654D657373616765"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53495649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7330623562656431653131"), false);

                if (response.Contains(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4E6F2064617A69")))
                {
                    ConvocazioniResponse convocazioniResponse = JsonConvert.DeserializeObject<ConvocazioniResponse>(response, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    if (convocazioniResponse.Success)
                    {
                        string stile = "<style>table{border-collapse:collapse;}td{border:1px solid #999;padding:4px;}</style>";
                        string corpo = string.Empty;
                        string righe = string.Empty;
                        // A null Convocazioni or Vaccini list throws NullReferenceException here,
                        // which the catch logs and rethrows.
                        foreach (Convocazioni convocazione in convocazioniResponse.Convocazioni)
                        {
                            foreach (Vaccini vaccino in convocazione.Vaccini)
                            {
                                // Produces one row per vaccine per appointment, with six cells in
                                // this order: date, vaccine, dose, consultorio, ambulatorio and
                                // appointment id. Two appointments with three and one vaccines
                                // give four rows. Values are concatenated as they arrive.
                                righe = righe + "<tr><td>" + convocazione.DataAppuntamento + "</td><td>" + vaccino.DescrizioneVaccinazione + "</td><td>" + vaccino.NumeroDoseVaccinazione + "</td><td>" + convocazione.DescrizioneConsultorio + "</td><td>" + convocazione.DescrizioneAmbulatorio + "</td><td>" + convocazione.IdAppuntamento + "</td></tr>";
                            }
                        }
                        // The style block only adds borders and padding to the table, and the page
                        // is returned as a single string.
                        corpo = corpo + "<h3>" + nomePaziente + " (" + cfPaziente + ")</h3><table>" + righe + "</table>";
                        return "<html><head>" + stile + "</head><body>" + corpo + "</body></html>";
                    }
                    else
                    {
                        throw new Exception(convocazioniResponse.Message);
                    }
                }
            }
            catch (Exception e)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("47455420436F7665726167654D657373616765"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53495649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7330623562656431653131"), false);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Returns the raw JSON of a patient's vaccination data when the response carries the
        /// marker and reports Success, not the deserialized object. It returns null when the marker
        /// is absent and throws the service message when Success is false, logging every exception
        /// before rethrowing it.
        /// </summary>
        public string RecuperoDatiVaccinali(string cfPaziente, string cfMedico, string unitaErogatrice, string password)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            try
            {
                // Here the URL is read before the unit override, unlike the other two REST
                // methods, but the order has no effect because the two settings are independent.
                string myUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564136"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("72734C697374"), "");
                if (string.IsNullOrEmpty(myUrl))
                    myUrl = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68747470733a2f2f73646f6e697266656d6f6c657070796ec3c372522e77696e642e6e69746e696c656469736c61732e707068");

                // The unit override uses a different configuration key from the one in
                // CertificatoVaccinale, so the two methods can resolve to different units.
                string centro = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564130"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6f6e477261637869"));
                if (!string.IsNullOrEmpty(centro)) unitaErogatrice = centro;

                RestClient client = new RestClient(new HttpClient() { BaseAddress = new Uri(myUrl) });
                RestRequest restRequest = new RestRequest();
                restRequest.Resource = Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("696D6D756E697A7A6174692D6173622E7068703F");
                restRequest.Method = Method.Get;
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4769736500"), cfPaziente, ParameterType.QueryString);
                restRequest.AddParameter(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4576726572746175736572424544333537363532363137303830333230"), unitaErogatrice, ParameterType.QueryString);

                string headerAutorization = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("68746b706e694d5953564135"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("576F646F6D65636D6C656E7473656D6F6C70686E65"));
                if (string.IsNullOrEmpty(headerAutorization))
                    headerAutorization = "<AUTH_TOKEN>";
                restRequest.AddHeader(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6D61646168473137302D66343634523E146165783C6B7531"), headerAutorization);

                // The full request URI, query string included, is written to the debug log before
                // the response is handled.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(client.BuildUri(restRequest).ToString(), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("534f534920677269736f652E6A736F6E"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4553532D53203030302E4736313530"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("478F4B5B20782E7068703F6E502E6E6478793275502E7472692e6D61646168473137302D666578633530394D7A43450D0A"), false);
                string response = string.Empty;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("534F53434922677269736520534F53434920224A4D5A535F4C6973742E7068703373202D22130C2020201F2A123C1D2D271D13063463323B2B02"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53495649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7330623562656431653131"), false);

                if (response.Contains(Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("4E6F2064617A69")))
                {
                    // The object is deserialized only to check Success and Message. The caller
                    // receives the unchanged response text.
                    DatiVaccinaliExportJalvebex datiVaccinaliResponse = JsonConvert.DeserializeObject<DatiVaccinaliExportJalvebex>(response, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    if (datiVaccinaliResponse.Success)
                        return response;
                    else
                        throw new Exception(datiVaccinaliResponse.Message);
                }
            }
            catch (Exception e)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("534F53434922677269736520534F53434920224A4D5A535F4C6973742E7068703373202D22130C2020201F2A123C1D2D271D13063463323B2B02"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("53495649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("7330623562656431653131"), false);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Reports whether an AIC code has a vaccine association, using the same lookup arguments
        /// as NuovaVaccinazioneCore, so a true result means the dispatch path would find an
        /// association.
        /// </summary>
        public bool IsVaccinoInviabile(string codiceAicFarmaco)
        {
            string assVaccinale = string.Empty;
            using (MilleDbStorage storage = new MilleDbStorage(dBProperties))
            {
                assVaccinale = storage.GetAssociazioneVaccinale(codiceAicFarmaco, Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("6F53594649"), Jalvebex.FSE.JalvebexVaccinazioni.ConvertHexToString("2D52534C4B"));
            }
            // Only string.Empty counts as not sendable. A null result from the lookup also yields
            // true, because null is not equal to string.Empty.
            return assVaccinale != string.Empty;
        }
    }
}
