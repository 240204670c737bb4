/*
 * Resolves the patient, user, credential and option data used by the dematerialized-prescription
 * gateway, plus a few write calls back to Millewin. Each Load/Resolve method looks in a fixed
 * order: first the per-gate `gate.Parameter` store, then (for most methods) the queue `parameters`
 * dictionary, and last a private Fetch method that asks the `IMillewin` instance held in the gate.
 * Every Fetch and write method catches its exceptions, passes a message to
 * `DEMAT_client.N57drTwnO`, and returns null or an empty string instead of throwing. Nothing here
 * writes to `gate.Parameter`, so values found there must have been stored before these methods
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Millewin.Contract;
using Utility;
using BeanParameters = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods;
using DEMAT_client = Elvetia.NORVATEC.DematClient.DEMAT_client;
using StringLookup = StringTable.StringLookup;

namespace DematGateway
{
    /// <summary>
    /// Stateless helper: all state lives in the `GateParameters` and queue parameter dictionaries
    /// passed in, so calls for different gates do not affect each other.
    /// </summary>
    internal static class GateResolver
    {
        /// <summary>
        /// Every dictionary key, XML element name and log prefix in this class comes through this
        /// lookup by numeric id, so changing a key means changing the id passed here.
        /// </summary>
        private static string Text(int id) => StringLookup.rhtStXVCjc(id);

        /// <summary>
        /// The cast throws if the stored object is not an `IMillewin`; every caller runs it inside
        /// a try, so that case is logged and treated like a missing Millewin.
        /// </summary>
        private static IMillewin GetMillewin(GateParameters gate)
            => (IMillewin)GateParametersExtension.GetParameter(gate, Text(6718));

        /// <summary>
        /// Walks `path` one element name at a time with `Descendants`, so each step matches at any
        /// depth below the previous matches, not only direct children. For example,
        /// `ReadValue(root, 5122, 5140)` gives the text of the first `Text(5140)` element found
        /// anywhere under any `Text(5122)` element under `root`. It returns null when nothing
        /// matches, and with an empty path it returns the value of the first root element.
        /// </summary>
        private static string ReadValue(IEnumerable<XElement> root, params int[] path)
        {
            IEnumerable<XElement> elements = root;
            foreach (int id in path)
            {
                // `Descendants` on an empty sequence yields an empty sequence rather than null, so
                // this only returns early when `root` itself is null.
                if (elements == null)
                {
                    return null;
                }
                elements = elements.Descendants(Text(id));
            }
            // `FirstOrDefault` gives null on no match, so absent elements show up as null fields
            // on the bean and never as exceptions.
            return elements?.FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Builds a `Patient` from the first source that has one: a stored object under
        /// `Text(4964)` in the gate, then Millewin through `FetchPatient`, and if both give null,
        /// the impegnativa XML. If the XML is empty as well, the result is a new `Patient` whose
        /// only field set here is `CodiceFiscale`, taken from the queue parameters. A stored null
        /// under the cache key also leads to the XML path.
        /// </summary>
        internal static Patient LoadPatientFromXml(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Patient patient;
            string cacheKey = Text(4964);
            if (gate.Parameter.ContainsKey(cacheKey))
            {
                patient = (Patient)gate.Parameter[cacheKey];
            }
            else
            {
                // Returns null when there is no Millewin, when Millewin is of the excluded type
                // checked there, or when any lookup throws; each of these falls through to the XML
                // path below.
                patient = FetchPatient(gate, parameters);
            }

            if (patient == null)
            {
                patient = new Patient();
                // May come from the gate, the queue parameters or Millewin; decode or fetch errors
                // are logged there and give an empty string, which leads to the `else` branch.
                string xml = ReadImpegnativaXml(gate, parameters);
                if (!string.IsNullOrEmpty(xml))
                {
                    // `XDocument.Parse` is not inside a try, so malformed but non-empty XML throws
                    // out of this method to the caller.
                    XDocument document = XDocument.Parse(xml);
                    IEnumerable<XElement> root = document.Descendants(Text(5002)).Descendants(Text(5036));

                    // Fields missing from the XML stay null; there is no per-field fallback to the
                    // queue parameters.
                    patient.CodiceSanitario = ReadValue(root, 5056);
                    patient.AssistitoSsn = ReadValue(root, 5092);
                    patient.Cognome = ReadValue(root, 5122, 5140);
                    patient.Nome = ReadValue(root, 5122, 5158);
                    patient.CodiceFiscale = ReadValue(root, 5122, 5186);
                    patient.Titolo = ReadValue(root, 5122, 5218);
                    // Only an exact match with `Text(5248)` gives `Maschio`; any other value,
                    // including a missing element (null), gives `Femmina`.
                    patient.Sesso = ReadValue(root, 5122, 5234) == Text(5248) ? Sesso.Maschio : Sesso.Femmina;
                    patient.Email = ReadValue(root, 5122, 5254);
                    patient.Cellulare = ReadValue(root, 5122, 5270);
                    patient.Telefono = ReadValue(root, 5122, 5310);

                    patient.NascitaComune = new Comune();
                    patient.NascitaComune.Nome = ReadValue(root, 5122, 5330, 5348);
                    patient.NascitaComune.CodiceIstat = ReadValue(root, 5122, 5330, 5364);
                    patient.NascitaComune.Provincia = ReadValue(root, 5122, 5330, 5406);

                    DateTime birthDate;
                    // The return value of `TryParse` is ignored: a missing or unparsable date
                    // leaves `DateTime.MinValue` in the out variable, and that is what gets
                    // stored.
                    DateTime.TryParse(ReadValue(root, 5122, 5330, 5440), out birthDate);
                    patient.NascitaData = birthDate;

                    DateTime deathDate;
                    // Unlike the birth date, this path starts at `Text(5466)` directly under
                    // `root` and not under `Text(5122)`.
                    DateTime.TryParse(ReadValue(root, 5466, 5440), out deathDate);
                    patient.DecessoData = deathDate;

                    patient.Residenza = new Indirizzo();
                    patient.Residenza.Via = ReadValue(root, 5122, 5484, 5506, 5528);
                    patient.Residenza.Numero = ReadValue(root, 5122, 5484, 5506, 5552);
                    patient.Residenza.Cap = ReadValue(root, 5122, 5484, 5506, 5582);
                    // Writes into the `Comune` the new `Indirizzo` already holds; no `Comune` is
                    // created here, unlike `NascitaComune` above.
                    patient.Residenza.Comune.Nome = ReadValue(root, 5122, 5484, 5506, 5348);
                    patient.Residenza.Comune.CodiceIstat = ReadValue(root, 5122, 5484, 5506, 5364);
                    patient.Residenza.Comune.CodiceRegione = ReadValue(root, 5122, 5484, 5506, 5592);
                    patient.Residenza.Comune.Provincia = ReadValue(root, 5122, 5484, 5506, 5406);
                    // The address-level province is copied from the `Comune` just read, so both
                    // hold the same value.
                    patient.Residenza.Provincia = patient.Residenza.Comune.Provincia;

                    patient.Domicilio = new Indirizzo();
                    patient.Domicilio.Via = ReadValue(root, 5122, 5624, 5506, 5528);
                    patient.Domicilio.Numero = ReadValue(root, 5122, 5624, 5506, 5552);
                    patient.Domicilio.Cap = ReadValue(root, 5122, 5624, 5506, 5582);
                    patient.Domicilio.Comune.Nome = ReadValue(root, 5122, 5624, 5506, 5348);
                    patient.Domicilio.Comune.CodiceIstat = ReadValue(root, 5122, 5624, 5506, 5364);
                    patient.Domicilio.Comune.CodiceRegione = ReadValue(root, 5122, 5624, 5506, 5592);
                    patient.Domicilio.Comune.Provincia = ReadValue(root, 5122, 5624, 5506, 5406);
                    patient.Domicilio.Provincia = patient.Domicilio.Comune.Provincia;

                    patient.CodiceTesseraSanitaria = ReadValue(root, 5122, 5646, 5658);
                    patient.CodiceNazioneTessera = ReadValue(root, 5122, 5646, 5690);
                    patient.IdentificativoIstituzioneTessera = ReadValue(root, 5122, 5646, 5722);
                    patient.IdentificativoPersonaleTessera = ReadValue(root, 5122, 5646, 5792);

                    DateTime cardExpiry;
                    DateTime.TryParse(ReadValue(root, 5122, 5646, 5858), out cardExpiry);
                    patient.ScadenzaTesseraSantiaria = cardExpiry;

                    patient.AslAssistenza = new Asl();
                    patient.AslAssistenza.Codice = ReadValue(root, 5888, 5926, 5936);
                    patient.AslAssistenza.Provincia = ReadValue(root, 5888, 5926, 5960);

                    patient.AslAppartenenza = new Asl();
                    patient.AslAppartenenza.Codice = ReadValue(root, 5982, 5926, 5936);
                    patient.AslAppartenenza.Provincia = ReadValue(root, 5982, 5926, 5960);

                    // The same upper-cased parameter `Text(410)` is used as `esa` in other methods
                    // and here as the attribute value to match.
                    string projectAnagraficoId = QueueParameterExtensionMethods.GetParameter(parameters, Text(410)).ToUpper();
                    // Takes the first `Text(6062)` element whose `Text(23670)` attribute equals
                    // the upper-cased id exactly (case-sensitive); an element without that
                    // attribute casts to null and never matches.
                    string projectValue = root?.Descendants(Text(6024)).Descendants(Text(6062))
                        .FirstOrDefault(element => (string)element.Attribute(Text(23670)) == projectAnagraficoId)?.Value;
                    // No match stores an empty string rather than null, so the pair's value is
                    // never null.
                    patient.IdAnagraficoDiProgetto = new KeyValuePair<string, string>(projectAnagraficoId, projectValue ?? string.Empty);
                }
                else
                {
                    // Without XML this is the only field set on the fallback patient.
                    patient.CodiceFiscale = QueueParameterExtensionMethods.GetParameter(parameters, Text(6086));
                }
            }
            return patient;
        }

        /// <summary>
        /// Returns the user stored under `Text(6116)`, or else the user Millewin reports as
        /// current; a Millewin failure gives null.
        /// </summary>
        internal static Beans.User LoadCurrentUser(GateParameters gate)
        {
            Beans.User user;
            string cacheKey = Text(6116);
            if (gate.Parameter.ContainsKey(cacheKey))
            {
                user = (Beans.User)gate.Parameter[cacheKey];
            }
            else
            {
                user = FetchCurrentUser(gate);
            }
            return user;
        }

        /// <summary>
        /// The cache key combines `Text(6150)` with `IdEsa`, so one user can be stored per id; a
        /// miss asks Millewin for the professional.
        /// </summary>
        internal static Beans.User LoadUserByIdMw(GateParameters gate, Beans.IdMwUser userId)
        {
            Beans.User user;
            string cacheKey = Text(6150) + userId.IdEsa;
            if (gate.Parameter.ContainsKey(cacheKey))
            {
                user = (Beans.User)gate.Parameter[cacheKey];
            }
            else
            {
                user = FetchUserByIdMw(gate, userId);
            }
            return user;
        }

        /// <summary>
        /// The cache key combines `Text(6202)` with the tax code; a miss resolves the code to an id
        /// and then goes through `LoadUserByIdMw`, which has its own cache.
        /// </summary>
        internal static Beans.User LoadUserByTaxCode(GateParameters gate, string taxCode)
        {
            Beans.User user;
            string cacheKey = Text(6202) + taxCode;
            if (gate.Parameter.ContainsKey(cacheKey))
            {
                user = (Beans.User)gate.Parameter[cacheKey];
            }
            else
            {
                user = FetchUserByTaxCode(gate, taxCode);
            }
            return user;
        }

        /// <summary>
        /// The gate store and the queue parameters hold the XML as Base64 text of UTF-8 bytes,
        /// while Millewin returns it as plain text. Any failure, such as invalid Base64, is logged
        /// and leaves the result as `string.Empty`.
        /// </summary>
        internal static string ReadImpegnativaXml(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            string xml = string.Empty;
            try
            {
                string key = Text(6248);
                if (gate.Parameter.ContainsKey(key))
                {
                    // The assignment happens only after decoding succeeds, so a decode failure
                    // cannot leave partial text in `xml`.
                    xml = Encoding.UTF8.GetString(Convert.FromBase64String((string)gate.Parameter[key]));
                }
                else if (parameters.ContainsKey(key))
                {
                    xml = Encoding.UTF8.GetString(Convert.FromBase64String(QueueParameterExtensionMethods.GetParameter(parameters, key)));
                }
                else
                {
                    xml = FetchImpegnativaXml(gate, parameters);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(6282) + ex.Message, ex, "");
            }
            return xml;
        }

        /// <summary>
        /// Looks the option up in the gate store, then in the queue parameters, then in Millewin
        /// for `esa`. Only the lookup key is remapped: when `option` equals `Text(6368)` the stores
        /// are searched under `Text(6426)`, but Millewin is still asked for the original `option`.
        /// </summary>
        internal static string ResolveOptionValue(GateParameters gate, Dictionary<string, QueueParameter> parameters, string esa, string option)
        {
            string value;
            string key = option.Equals(Text(6368)) ? Text(6426) : option;
            if (gate.Parameter.ContainsKey(key))
            {
                value = (string)gate.Parameter[key];
            }
            else if (parameters.ContainsKey(key))
            {
                value = QueueParameterExtensionMethods.GetParameter(parameters, key);
            }
            else
            {
                value = FetchOption(gate, esa, option);
            }
            return value;
        }

        /// <summary>
        /// Resolves the credential id from `esa` and the boolean queue flag, then looks for
        /// credentials under that id plus the `Text(1580)` suffix. This is the same suffix
        /// `SaveCredentials` passes when storing.
        /// </summary>
        internal static Credentials ResolveNrxCredentials(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Credentials credentials;
            string esa = QueueParameterExtensionMethods.GetParameter(parameters, Text(410)).ToUpper();
            // The flag is true only when the trimmed, lower-cased parameter equals `Text(476)`;
            // `ResolveNrxOptionPair` and `FetchNrxCredentials` compute the same flag.
            bool flag = QueueParameterExtensionMethods.GetParameter(parameters, Text(450)).Trim().ToLower() == Text(476);
            string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(esa, flag);
            string key = idCredenziali + Text(1580);
            if (gate.Parameter.ContainsKey(key))
            {
                credentials = (Credentials)gate.Parameter[key];
            }
            else if (parameters.ContainsKey(key))
            {
                // When the key is in the queue parameters, its value is not read directly: the
                // credentials are built by `DEMAT_client.M2D6HhNc0` from those parameters, the
                // credential id and the prescription owner's tax code.
                Beans.User owner = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gate, parameters);
                credentials = DEMAT_client.M2D6HhNc0(parameters, idCredenziali, owner.CodiceFiscale);
            }
            else
            {
                credentials = FetchNrxCredentials(gate, parameters);
            }
            return credentials;
        }

        /// <summary>
        /// `DataExt` is decoded from its params-XML form on every call. The gate store takes
        /// priority, then the decoded dictionary, and last `DEMAT_client.exrVBlmpu`.
        /// </summary>
        internal static string ResolveDataExtValue(GateParameters gate, Beans.QueueRow row)
        {
            string value;
            Dictionary<string, string> dataExt = BeanParameters.DecodeFromParamsXml(row.DataExt);
            string key = Text(6478);
            if (gate.Parameter.ContainsKey(key))
            {
                value = (string)gate.Parameter[key];
            }
            else if (dataExt.ContainsKey(key))
            {
                value = BeanParameters.GetParameter(dataExt, key);
            }
            else
            {
                value = DEMAT_client.exrVBlmpu(gate, row);
            }
            return value;
        }

        /// <summary>
        /// The same boolean flag picks the prefix `Text(3304)` or `Text(3294)`, and both keys are
        /// that prefix plus a fixed suffix. Only the first key decides which source is used; the
        /// second key is then read from that same source.
        /// </summary>
        internal static Tuple<string, string> ResolveNrxOptionPair(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Tuple<string, string> pair;
            string prefix = QueueParameterExtensionMethods.GetParameter(parameters, Text(450)).Trim().ToLower() == Text(476) ? Text(3304) : Text(3294);
            string firstKey = prefix + Text(6582);
            string secondKey = prefix + Text(6596);
            if (gate.Parameter.ContainsKey(firstKey))
            {
                string first = (string)gate.Parameter[firstKey];
                string second = (string)gate.Parameter[secondKey];
                pair = Tuple.Create(first, second);
            }
            else if (parameters.ContainsKey(firstKey))
            {
                string first = QueueParameterExtensionMethods.GetParameter(parameters, firstKey);
                string second = QueueParameterExtensionMethods.GetParameter(parameters, secondKey);
                pair = Tuple.Create(first, second);
            }
            else
            {
                pair = FetchNrxOptionPair(gate, parameters);
            }
            return pair;
        }

        /// <summary>
        /// The cache key `Text(6614)` does not include `esa` or `patientId`, so whatever value is
        /// stored there is returned for any patient. On a miss the key is fetched from Millewin.
        /// </summary>
        internal static string ResolvePatientKey(GateParameters gate, string esa, Beans.IdMwPatient patientId)
        {
            string patientKey;
            string cacheKey = Text(6614);
            if (gate.Parameter.ContainsKey(cacheKey))
            {
                patientKey = (string)gate.Parameter[cacheKey];
            }
            else
            {
                patientKey = FetchPatientKey(gate, esa, patientId);
            }
            return patientKey;
        }

        /// <summary>
        /// The lookup key is `Text(6668)` plus `impegnativaId`, so each extended-impegnativa entry
        /// is looked up separately in the gate store and the queue parameters before Millewin is
        /// asked.
        /// </summary>
        internal static string ResolvePatientOption(GateParameters gate, Dictionary<string, QueueParameter> parameters, string impegnativaId)
        {
            string info;
            string key = Text(6668) + impegnativaId;
            if (gate.Parameter.ContainsKey(key))
            {
                info = (string)gate.Parameter[key];
            }
            else if (parameters.ContainsKey(key))
            {
                info = QueueParameterExtensionMethods.GetParameter(parameters, key);
            }
            else
            {
                info = FetchExtendedImpegnativa(gate, parameters, impegnativaId);
            }
            return info;
        }

        /// <summary>
        /// Loads the Millewin patient record and converts it to a `Patient`, attaching an external
        /// id keyed by the upper-cased `esa`.
        /// </summary>
        private static Patient FetchPatient(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Patient patient = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                // When Millewin's runtime type full name equals `Text(6744)`, no lookup is made
                // and null is returned, which sends `LoadPatientFromXml` to its XML path.
                if (millewin != null && !millewin.GetType().FullName.Equals(Text(6744)))
                {
                    string esa = QueueParameterExtensionMethods.GetParameter(parameters, Text(410)).ToUpper();
                    Beans.IdMwPatient patientId = new Beans.IdMwPatient(QueueParameterExtensionMethods.GetParameter(parameters, Text(1796)));
                    Beans.Paziente paziente = millewin.GetPaziente(patientId.IdEsa);
                    string externalKey;
                    // If the patient record carries external identifiers, the one for `esa` is
                    // taken from there, and Millewin is not asked for the private key; only an
                    // empty or null collection leads to `ResolvePatientKey`.
                    if (paziente.IdentificativoEsterno?.Count > 0)
                    {
                        externalKey = BeanParameters.GetParameter(paziente.IdentificativoEsterno, esa);
                    }
                    else
                    {
                        externalKey = ResolvePatientKey(gate, esa, patientId);
                    }
                    KeyValuePair<string, string> externalId = new KeyValuePair<string, string>(esa, externalKey);
                    patient = Beans.PazienteExtensionMethods.GetPazienteDemat(paziente, externalId);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(6796) + ex.Message, ex, "");
            }
            return patient;
        }

        /// <summary>
        /// Reads the current user's id from Millewin and then goes through `LoadUserByIdMw`, so a
        /// user stored under that id's cache key is preferred over a new Millewin query.
        /// </summary>
        private static Beans.User FetchCurrentUser(GateParameters gate)
        {
            Beans.User user = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    Beans.IdMwUser userId = millewin.User.IdMw;
                    user = LoadUserByIdMw(gate, userId);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(6884) + ex.Message, ex, "");
            }
            return user;
        }

        /// <summary>
        /// A direct Millewin query with no cache check; `LoadUserByIdMw` does the cache check
        /// before calling this.
        /// </summary>
        private static Beans.User FetchUserByIdMw(GateParameters gate, Beans.IdMwUser userId)
        {
            Beans.User user = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    user = millewin.GetProfessionista(userId);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(6966) + ex.Message, ex, "");
            }
            return user;
        }

        /// <summary>
        /// Resolves the tax code to a Millewin user id first.
        /// </summary>
        private static Beans.User FetchUserByTaxCode(GateParameters gate, string taxCode)
        {
            Beans.User user = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    Beans.IdMwUser userId = millewin.GetIdMwProfessionistaByCodiceFiscale(taxCode);
                    // An unknown tax code gives a null id and so a null user, without an
                    // exception.
                    if (userId != null)
                    {
                        user = LoadUserByIdMw(gate, userId);
                    }
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7064) + ex.Message, ex, "");
            }
            return user;
        }

        /// <summary>
        /// Asks Millewin to generate the impegnativa XML for the patient and impegnativa ids from
        /// the queue parameters.
        /// </summary>
        private static string FetchImpegnativaXml(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            string xml = string.Empty;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    string patientId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1796));
                    string impegnativaId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1826));
                    // The user id is parsed from queue parameter `Text(868)`, and only its `IdEsa`
                    // part is passed to Millewin.
                    Beans.IdMwUser userId = Beans.IdMwUser.GetIdMw(QueueParameterExtensionMethods.GetParameter(parameters, Text(868)));
                    xml = millewin.GeneraPublImpegnativaStringLight(patientId, impegnativaId, userId.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7198) + ex.Message, ex, "");
            }
            return xml;
        }

        /// <summary>
        /// Returns `string.Empty`, not null, when Millewin is missing or the call fails.
        /// </summary>
        private static string FetchOption(GateParameters gate, string esa, string option)
        {
            string value = string.Empty;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    value = millewin.GetOpzionePerAssociante(esa, option);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7282) + ex.Message, ex, "");
            }
            return value;
        }

        /// <summary>
        /// Reads the credentials from Millewin for the prescription owner's tax code and converts
        /// them to a `Credentials` bean, using the same credential id rule as
        /// `ResolveNrxCredentials`.
        /// </summary>
        private static Credentials FetchNrxCredentials(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Credentials credentials = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    Beans.User owner = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gate, parameters);
                    string esa = QueueParameterExtensionMethods.GetParameter(parameters, Text(410)).ToUpper();
                    bool flag = QueueParameterExtensionMethods.GetParameter(parameters, Text(450)).Trim().ToLower() == Text(476);
                    string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(esa, flag);
                    credentials = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(
                        DaoTools.GetCredenzialsWithProxyByMillewin(idCredenziali, owner.CodiceFiscale, true, millewin),
                        idCredenziali,
                        owner.CodiceFiscale);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7564) + ex.Message, ex, "");
            }
            return credentials;
        }

        /// <summary>
        /// Asks Millewin for both options under the prescription owner's tax code, not under `esa`
        /// as `FetchOption` does.
        /// </summary>
        private static Tuple<string, string> FetchNrxOptionPair(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Tuple<string, string> pair = null;
            // The prefix and the owner are resolved before the try block, so an exception in
            // either of them reaches the caller instead of being logged here.
            string prefix = QueueParameterExtensionMethods.GetParameter(parameters, Text(450)).Trim().ToLower() == Text(476) ? Text(3304) : Text(3294);
            Beans.User owner = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gate, parameters);
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    string first = millewin.GetOpzionePerAssociante(owner.CodiceFiscale, prefix + Text(6582));
                    string second = millewin.GetOpzionePerAssociante(owner.CodiceFiscale, prefix + Text(6596));
                    pair = Tuple.Create(first, second);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(3186) + ex.Message, ex, "");
            }
            return pair;
        }

        /// <summary>
        /// Returns `string.Empty` on failure, so `FetchPatient` then builds the external id pair
        /// with an empty value.
        /// </summary>
        private static string FetchPatientKey(GateParameters gate, string esa, Beans.IdMwPatient patientId)
        {
            string patientKey = string.Empty;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    patientKey = millewin.GetIdPrivatoMedTrackPaziente(esa, patientId.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7698) + ex.Message, ex, "");
            }
            return patientKey;
        }

        /// <summary>
        /// `impegnativaInfoId` names the entry to read, while the patient and impegnativa it
        /// belongs to come from the queue parameters, as in `SetExtendedImpegnativa`.
        /// </summary>
        private static string FetchExtendedImpegnativa(GateParameters gate, Dictionary<string, QueueParameter> parameters, string impegnativaInfoId)
        {
            string info = string.Empty;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    string patientId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1796));
                    string impegnativaId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1826));
                    info = millewin.GetExtendedImpegnativa(new Beans.IdMwPatient(patientId), impegnativaId, impegnativaInfoId);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7804) + ex.Message, ex, "");
            }
            return info;
        }

        /// <summary>
        /// Passes the id, the key and Millewin's current user to the wrapper; without a Millewin
        /// nothing happens, and failures are logged and swallowed, so callers get no sign of an
        /// error.
        /// </summary>
        internal static void LockPassword(GateParameters gate, string id, string key)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.LockPassword(id, key, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(7916) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Same pattern as `LockPassword`: no Millewin means no call, and errors are logged and not
        /// returned.
        /// </summary>
        internal static void DeletePassword(GateParameters gate, string id, string key)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.DeletePassword(id, key, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8022) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Same pattern as `DeletePassword`, calling the wrapper's `DeletePin` instead.
        /// </summary>
        internal static void DeletePin(GateParameters gate, string id, string key)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.DeletePin(id, key, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8132) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Copies username, password and PIN into a Millewin credentials bean and stores it for the
        /// owner's tax code under Millewin's current user.
        /// </summary>
        internal static void SaveCredentials(GateParameters gate, Credentials credentials)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    Beans.Credenziali credenziali = new Beans.Credenziali
                    {
                        Username = credentials.Username,
                        Password = credentials.Password,
                        Pincode = credentials.Pincode
                    };
                    // The second argument is true only when a PIN is present, and the last
                    // argument is the same `Text(1580)` suffix that `ResolveNrxCredentials`
                    // appends to its cache key.
                    EncryptedCredentialsWrapper.SetCredenziali(
                        credentials.IdCredenziali,
                        !string.IsNullOrEmpty(credentials.Pincode),
                        credentials.CodiceFiscaleIntestatario,
                        millewin.User,
                        credenziali,
                        null,
                        Text(1580));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8232) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Writes one extended-impegnativa value under `labelName` for the patient and impegnativa
        /// named in the queue parameters.
        /// </summary>
        internal static void SetExtendedImpegnativa(GateParameters gate, Dictionary<string, QueueParameter> parameters, string info, string labelName)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    string patientId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1796));
                    string impegnativaId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1826));
                    millewin.SetExtendedImpegnativa(new Beans.IdMwPatient(patientId), impegnativaId, info, labelName);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8352) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Same target as `SetExtendedImpegnativa`, but writes a list of key/value pairs in one
        /// Millewin call.
        /// </summary>
        internal static void SetExtendedImpegnativaPairs(GateParameters gate, Dictionary<string, QueueParameter> parameters, List<KeyValuePair<string, string>> info)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    string patientId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1796));
                    string impegnativaId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1826));
                    millewin.SetExtendedImpegnativa(new Beans.IdMwPatient(patientId), impegnativaId, info);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8478) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Aborts the impegnativa identified by the queue parameters' patient and impegnativa ids;
        /// a failure is only logged.
        /// </summary>
        internal static void AbortImpegnativa(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    Beans.IdMwPatient patientId = new Beans.IdMwPatient(QueueParameterExtensionMethods.GetParameter(parameters, Text(1796)));
                    string impegnativaId = QueueParameterExtensionMethods.GetParameter(parameters, Text(1826));
                    millewin.AbortImpegnativa(patientId, impegnativaId);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8604) + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Returns the id of the holder linked to the queue's patient, or null when Millewin is
        /// missing or the lookup throws.
        /// </summary>
        internal static Beans.IdMwUser FetchTitolareIdMw(GateParameters gate, Dictionary<string, QueueParameter> parameters)
        {
            Beans.IdMwUser userId = null;
            try
            {
                IMillewin millewin = GetMillewin(gate);
                if (millewin != null)
                {
                    // Passes `Text(8698)` to `DEMAT_client.MN1upWeTX` before the lookup, so this
                    // call is made even if the lookup later fails.
                    DEMAT_client.MN1upWeTX(Text(8698), null, "");
                    Beans.IdMwPatient patientId = new Beans.IdMwPatient(QueueParameterExtensionMethods.GetParameter(parameters, Text(1796)));
                    userId = Beans.IdMwUser.GetIdMw(millewin.GetIdTitolareFromIdPaziente(patientId));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.N57drTwnO(Text(8822) + ex.Message, ex, "");
            }
            return userId;
        }
    }
}
