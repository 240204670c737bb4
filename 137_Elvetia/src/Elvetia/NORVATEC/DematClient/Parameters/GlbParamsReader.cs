/*
 * Resolves the data a DEMAT gate call needs: patient, users, credentials, referral XML, per-holder
 * options, server address and extended referral fields. Each Get method tries three places in
 * turn: the Dictionary<string, object> behind GateParameters.Parameter, then (for most of them)
 * the queue parameters x, then a private Load helper that asks the IMillewin instance taken from
 * the gate parameters. This class only reads that dictionary and never adds entries, so callers
 * have to fill it if they want those values used. The Load helpers and the write methods log
 * failures through DEMAT_client.LogError and return null or empty instead of throwing. The patient
 * path is the one exception: it rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Utility;
using Asl = Eu.Teltaza.MilleCommons.Beans.Asl;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;
using Credentials = Eu.Teltaza.MilleCommons.Beans.Credentials;
using GenericExtensionMethods = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods;
using Indirizzo = Eu.Teltaza.MilleCommons.Beans.Indirizzo;
using Patient = Eu.Teltaza.MilleCommons.Beans.Patient;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace Elvetia.NORVATEC.DematClient.Parameters
{
    /// <summary>
    /// Stateless helper. Every method works only on the GateParameters and queue data it is given,
    /// so calls can come in any order, except where noted for nested lookups.
    /// </summary>
    internal static class GlbParamsReader
    {
        /// <summary>
        /// Gets the patient in up to three tiers. First it checks the gate dictionary under a fixed
        /// key. Next it asks the Millewin database through LoadPaziente. If both give null, it
        /// builds the patient from the referral XML.
        /// </summary>
        internal static Patient GetPazienteFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Patient paziente = null;
            string chiave = "";
            // Parameter must really be a Dictionary<string, object>, or this cast throws
            // InvalidCastException. A value stored under the key must be a Patient, or the cast on
            // the next branch fails.
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                paziente = (Patient)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else
            {
                // LoadPaziente returns null when no IMillewin is available, when its type name
                // matches the excluded name, or when any error is logged. Each of these cases
                // falls through to the XML route below.
                paziente = LoadPaziente(o, x);
            }

            // The XML route runs only when neither the gate dictionary nor the database produced a
            // patient.
            if (paziente == null)
            {
                paziente = new Patient();
                // Unlike the Load helpers, this block rethrows. An XML parse error or a failing
                // parameter lookup reaches the caller instead of giving a partly filled patient.
                try
                {
                    // This goes through the same gate-dictionary, queue and database cascade as
                    // any other caller. If every source fails, it gets an empty string back.
                    string xml = GetImpegnativaXmlFromGlbParams(o, x);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        // XDocument.Parse throws XmlException on malformed text. The surrounding
                        // catch passes that on to the caller.
                        XDocument documento = XDocument.Parse(xml);
                        if (documento != null)
                        {
                            // Narrows the document to the patient section once. Every ReadValue
                            // call below searches only inside this sequence. If the section is
                            // missing, the sequence is empty and every field reads as null.
                            IEnumerable<XElement> assistito = documento.Descendants("")?.Descendants("");

                            paziente.CodiceSanitario = ReadValue(assistito, "");
                            paziente.AssistitoSsn = ReadValue(assistito, "");
                            paziente.Cognome = ReadValue(assistito, "", "");
                            paziente.Nome = ReadValue(assistito, "", "");
                            paziente.CodiceFiscale = ReadValue(assistito, "", "");
                            paziente.Titolo = ReadValue(assistito, "", "");
                            // Any value other than the compared literal maps to F. That includes a
                            // missing element, which ReadValue returns as null.
                            paziente.Sesso = ReadValue(assistito, "", "") == "" ? Sesso.M : Sesso.F;
                            paziente.Email = ReadValue(assistito, "", "");
                            paziente.Cellulare = ReadValue(assistito, "", "");
                            paziente.Telefono = ReadValue(assistito, "", "");

                            paziente.NascitaComune = new Comune();
                            paziente.NascitaComune.Nome = ReadValue(assistito, "", "", "");
                            paziente.NascitaComune.CodiceIstat = ReadValue(assistito, "", "", "");
                            paziente.NascitaComune.Provincia = ReadValue(assistito, "", "", "");

                            DateTime dataNascita;
                            // TryParse's result is ignored. A missing or unparsable date (null or
                            // bad text) leaves dataNascita at DateTime.MinValue, and that value is
                            // stored as the birth date.
                            DateTime.TryParse(ReadValue(assistito, "", "", ""), out dataNascita);
                            paziente.NascitaData = dataNascita;

                            DateTime dataDecesso;
                            // Same rule as the birth date: with no death element, DecessoData
                            // becomes DateTime.MinValue rather than staying unset.
                            DateTime.TryParse(ReadValue(assistito, "", ""), out dataDecesso);
                            paziente.DecessoData = dataDecesso;

                            paziente.Residenza = new Indirizzo();
                            paziente.Residenza.Via = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Numero = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Cap = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Comune.Nome = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Comune.CodiceIstat = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Comune.CodiceRegione = ReadValue(assistito, "", "", "", "");
                            paziente.Residenza.Comune.Provincia = ReadValue(assistito, "", "", "", "");
                            // The address-level province is copied from the municipality just
                            // read, so the two always hold the same value.
                            paziente.Residenza.Provincia = paziente.Residenza.Comune.Provincia;

                            paziente.Domicilio = new Indirizzo();
                            paziente.Domicilio.Via = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Numero = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Cap = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Comune.Nome = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Comune.CodiceIstat = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Comune.CodiceRegione = ReadValue(assistito, "", "", "", "");
                            paziente.Domicilio.Comune.Provincia = ReadValue(assistito, "", "", "", "");
                            // The domicile follows the same shape as the residence, including
                            // copying the province from its municipality.
                            paziente.Domicilio.Provincia = paziente.Domicilio.Comune.Provincia;

                            paziente.CodiceTesseraSanitaria = ReadValue(assistito, "", "", "");
                            paziente.CodiceNazioneTessera = ReadValue(assistito, "", "", "");
                            paziente.IdentificativoIstituzioneTessera = ReadValue(assistito, "", "", "");
                            paziente.IdentificativoPersonaleTessera = ReadValue(assistito, "", "", "");

                            DateTime scadenzaTessera;
                            // An absent or malformed expiry date leaves DateTime.MinValue, just
                            // like the other dates in this block.
                            DateTime.TryParse(ReadValue(assistito, "", "", ""), out scadenzaTessera);
                            paziente.ScadenzaTesseraSantiaria = scadenzaTessera;

                            paziente.AslAssistenza = new Asl();
                            paziente.AslAssistenza.Codice = ReadValue(assistito, "", "", "");
                            paziente.AslAssistenza.Provincia = ReadValue(assistito, "", "", "");

                            paziente.AslAppartenenza = new Asl();
                            paziente.AslAppartenenza.Codice = ReadValue(assistito, "", "", "");
                            paziente.AslAppartenenza.Provincia = ReadValue(assistito, "", "", "");

                            // The identifier key is upper-cased so it matches the attribute values
                            // compared below. A null parameter here makes ToUpper throw, and the
                            // catch passes that on.
                            string chiaveId = x.GetParameter("").ToUpper();
                            // Picks the first identifier element whose attribute equals the
                            // upper-cased key. With no match, valoreId is null and is stored as an
                            // empty string below.
                            string valoreId = assistito?.Descendants("")?.Descendants("")
                                .FirstOrDefault(e => (string)e.Attribute("") == chiaveId)?.Value;
                            paziente.IdAnagraficoDiProgetto = new KeyValuePair<string, string>(chiaveId, valoreId ?? string.Empty);
                        }
                    }
                    else
                    {
                        // With no referral XML at all, the patient holds only a fiscal code taken
                        // straight from the queue parameters. Every other field keeps its default.
                        paziente.CodiceFiscale = x.GetParameter("");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return paziente;
        }

        /// <summary>
        /// Walks a path of element names one level at a time and returns the text of the first
        /// match. For example, with path ("A","B") it first takes all A descendants of the input,
        /// then all B descendants of those, and returns the Value of the first B. A null input, or
        /// a path that matches nothing, gives null. An empty path returns the first input element's
        /// own text.
        /// </summary>
        private static string ReadValue(IEnumerable<XElement> elementi, params string[] percorso)
        {
            if (elementi == null)
            {
                return null;
            }
            foreach (string nome in percorso)
            {
                elementi = elementi.Descendants(nome);
            }
            return elementi.FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Gets the logged-in user from the gate dictionary under a fixed key. Otherwise it loads
        /// the user through Millewin, which in turn goes through GetProfessionistaFromGlbParams and
        /// its per-user cache key.
        /// </summary>
        internal static User GetUtenteCorrenteFromGlbParams(GateParameters o)
        {
            User utente = null;
            string chiave = "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                utente = (User)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else
            {
                utente = LoadUtenteCorrente(o);
            }
            return utente;
        }

        /// <summary>
        /// The cache key combines a fixed prefix with the user's IdEsa, so each professional is
        /// looked up under its own entry. A null idUtente throws here, before any lookup.
        /// </summary>
        internal static User GetProfessionistaFromGlbParams(GateParameters o, IdMwUser idUtente)
        {
            User utente = null;
            string chiave = "" + idUtente.IdEsa;
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                utente = (User)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else
            {
                utente = LoadProfessionista(o, idUtente);
            }
            return utente;
        }

        /// <summary>
        /// The cache key is built from the fiscal code. If the key is missing, the code is resolved
        /// to a user id, and that id's cache entry is then checked before the database is asked.
        /// </summary>
        internal static User GetProfessionistaByCodiceFiscaleFromGlbParams(GateParameters o, string codiceFiscale)
        {
            User utente = null;
            string chiave = "" + codiceFiscale;
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                utente = (User)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else
            {
                utente = LoadProfessionistaByCodiceFiscale(o, codiceFiscale);
            }
            return utente;
        }

        /// <summary>
        /// The referral XML may be stored Base64-encoded as UTF-8 in the gate dictionary or in the
        /// queue parameters. Both sources are decoded here. Only the database route returns plain
        /// text.
        /// </summary>
        internal static string GetImpegnativaXmlFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            string xml = string.Empty;
            try
            {
                string chiave = "";
                if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
                {
                    // Convert.FromBase64String throws FormatException on bad input. The catch
                    // below logs it and returns an empty string, and the caller treats that as no
                    // XML.
                    xml = Encoding.UTF8.GetString(Convert.FromBase64String((string)((Dictionary<string, object>)o.Parameter)[chiave]));
                }
                else if (x.ContainsKey(chiave))
                {
                    xml = Encoding.UTF8.GetString(Convert.FromBase64String(x.GetParameter(chiave)));
                }
                else
                {
                    xml = LoadImpegnativaXml(o, x);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return xml;
        }

        /// <summary>
        /// Reads a per-holder option. The option name itself is the lookup key in the gate
        /// dictionary and queue parameters. A hit in either source is returned as is, whatever
        /// fiscal code was passed.
        /// </summary>
        internal static string GetOpzionePerAssocianteFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x, string codiceFiscale, string nomeOpzione)
        {
            string valore = string.Empty;
            string chiave = nomeOpzione;
            // One specific option name is mapped to a different key before lookup. Every other
            // name is used unchanged.
            chiave = chiave.Equals("") ? "" : chiave;
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                valore = (string)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else if (x.ContainsKey(chiave))
            {
                valore = x.GetParameter(chiave);
            }
            else
            {
                valore = LoadOpzionePerAssociante(o, codiceFiscale, nomeOpzione);
            }
            return valore;
        }

        /// <summary>
        /// The credential id comes from the upper-cased region code and the test flag through
        /// DaoTools. The cache key is that id plus a fixed suffix, so separate regions and test or
        /// production setups keep separate entries.
        /// </summary>
        internal static Credentials GetCredenzialiDematFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Credentials credenziali = null;
            string codiceRegione = x.GetParameter("").ToUpper();
            bool isTest = x.GetParameter("").Trim().ToLower() == "";
            string idCredenziali = DaoTools.GetIdCredenzialiPerDemat(codiceRegione, isTest);
            string chiave = idCredenziali + "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                credenziali = (Credentials)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else if (x.ContainsKey(chiave))
            {
                // Credentials held in the queue parameters are selected by the current user's
                // fiscal code. If the current user cannot be resolved (null), this line throws a
                // NullReferenceException that is not caught here.
                User utente = GetUtenteCorrenteFromGlbParams(o);
                credenziali = DEMAT_client.GetCredenzialiFromQueueParameters(x, idCredenziali, utente.CodiceFiscale);
            }
            else
            {
                credenziali = LoadCredenzialiDemat(o, x);
            }
            return credenziali;
        }

        /// <summary>
        /// Works like the DEMAT variant, but the credential id comes from
        /// DaoTools.GetIdCredenzialiPerNRx. When the credentials come from the queue, they are
        /// picked by the prescription holder's fiscal code rather than the current user's.
        /// </summary>
        internal static Credentials GetCredenzialiNRxFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Credentials credenziali = null;
            string codiceRegione = x.GetParameter("").ToUpper();
            bool isTest = x.GetParameter("").Trim().ToLower() == "";
            string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(codiceRegione, isTest);
            string chiave = idCredenziali + "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                credenziali = (Credentials)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else if (x.ContainsKey(chiave))
            {
                User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);
                credenziali = DEMAT_client.GetCredenzialiFromQueueParameters(x, idCredenziali, intestatario.CodiceFiscale);
            }
            else
            {
                credenziali = LoadCredenzialiNRx(o, x);
            }
            return credenziali;
        }

        /// <summary>
        /// Decodes the queue row's DataExt params XML into a string dictionary. It checks the gate
        /// dictionary first, then that decoded dictionary, and finally asks DEMAT_client for the
        /// value.
        /// </summary>
        internal static string GetParametroQueueRowFromGlbParams(GateParameters o, QueueRow x)
        {
            string valore = string.Empty;
            Dictionary<string, string> parametri = GenericExtensionMethods.DecodeFromParamsXml(x.DataExt);
            string chiave = "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                valore = (string)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else if (parametri.ContainsKey(chiave))
            {
                valore = GenericExtensionMethods.GetParameter(parametri, chiave);
            }
            else
            {
                valore = DEMAT_client.GetParametroQueueRow(o, x);
            }
            return valore;
        }

        /// <summary>
        /// Returns the server address and port as (address, port). Both keys share a prefix that
        /// depends on whether the test flag matches a fixed value, so test and production addresses
        /// are stored under different keys.
        /// </summary>
        internal static Tuple<string, string> GetIndirizzoServerFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Tuple<string, string> indirizzoServer = null;
            string prefisso = x.GetParameter("").Trim().ToLower() == "" ? "" : "";
            string chiaveIndirizzo = "" + prefisso + "";
            string chiavePorta = "" + prefisso + "";
            // Only the address key is checked. The port key must then be present in the same
            // source, or the indexer throws KeyNotFoundException.
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiaveIndirizzo))
            {
                string indirizzo = (string)((Dictionary<string, object>)o.Parameter)[chiaveIndirizzo];
                string porta = (string)((Dictionary<string, object>)o.Parameter)[chiavePorta];
                indirizzoServer = Tuple.Create(indirizzo, porta);
            }
            else if (x.ContainsKey(chiaveIndirizzo))
            {
                string indirizzo = x.GetParameter(chiaveIndirizzo);
                string porta = x.GetParameter(chiavePorta);
                indirizzoServer = Tuple.Create(indirizzo, porta);
            }
            else
            {
                indirizzoServer = LoadIndirizzoServer(o, x);
            }
            return indirizzoServer;
        }

        /// <summary>
        /// Same address-and-port pattern, with differently built keys. When neither source has
        /// them, the values are read as options belonging to the prescription holder instead of
        /// global options.
        /// </summary>
        internal static Tuple<string, string> GetIndirizzoServerAssocianteFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Tuple<string, string> indirizzoServer = null;
            string prefisso = x.GetParameter("").Trim().ToLower() == "" ? "" : "";
            string chiaveIndirizzo = prefisso + "";
            string chiavePorta = prefisso + "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiaveIndirizzo))
            {
                string indirizzo = (string)((Dictionary<string, object>)o.Parameter)[chiaveIndirizzo];
                string porta = (string)((Dictionary<string, object>)o.Parameter)[chiavePorta];
                indirizzoServer = Tuple.Create(indirizzo, porta);
            }
            else if (x.ContainsKey(chiaveIndirizzo))
            {
                string indirizzo = x.GetParameter(chiaveIndirizzo);
                string porta = x.GetParameter(chiavePorta);
                indirizzoServer = Tuple.Create(indirizzo, porta);
            }
            else
            {
                indirizzoServer = LoadIndirizzoServerAssociante(o, x);
            }
            return indirizzoServer;
        }

        /// <summary>
        /// Gets the patient's private identifier from the gate dictionary under a fixed key. The
        /// key does not include chiaveId or the patient id, so one cached value serves every
        /// patient and key.
        /// </summary>
        internal static string GetIdPrivatoPazienteFromGlbParams(GateParameters o, string chiaveId, IdMwPatient idPaziente)
        {
            string valore = string.Empty;
            string chiave = "";
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                valore = (string)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else
            {
                valore = LoadIdPrivatoPaziente(o, chiaveId, idPaziente);
            }
            return valore;
        }

        /// <summary>
        /// The cache key is a fixed prefix plus the field name, so each extended referral field has
        /// its own entry in the gate dictionary and queue parameters.
        /// </summary>
        internal static string GetExtendedImpegnativaFromGlbParams(GateParameters o, Dictionary<string, QueueParameter> x, string nomeCampo)
        {
            string valore = string.Empty;
            string chiave = "" + nomeCampo;
            if (((Dictionary<string, object>)o.Parameter).ContainsKey(chiave))
            {
                valore = (string)((Dictionary<string, object>)o.Parameter)[chiave];
            }
            else if (x.ContainsKey(chiave))
            {
                valore = x.GetParameter(chiave);
            }
            else
            {
                valore = LoadExtendedImpegnativa(o, x, nomeCampo);
            }
            return valore;
        }

        /// <summary>
        /// Loads the patient from the Millewin database when an IMillewin is present and its
        /// runtime type name differs from a fixed name. Any exception is logged and gives null, so
        /// the caller moves on to the XML route.
        /// </summary>
        private static Patient LoadPaziente(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Patient paziente = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null && !millewin.GetType().FullName.Equals(""))
                {
                    string chiaveId = x.GetParameter("").ToUpper();
                    IdMwPatient idPaziente = new IdMwPatient(x.GetParameter(""));
                    Paziente datiPaziente = millewin.GetPaziente(idPaziente.IdEsa);
                    string valoreId;
                    // If the patient record has external identifiers, the project identifier is
                    // read from them. Otherwise it goes through the private-identifier cascade,
                    // which may end in a database query.
                    if (datiPaziente.IdentificativoEsterno?.Count > 0)
                    {
                        valoreId = GenericExtensionMethods.GetParameter(datiPaziente.IdentificativoEsterno, chiaveId);
                    }
                    else
                    {
                        valoreId = GetIdPrivatoPazienteFromGlbParams(o, chiaveId, idPaziente);
                    }
                    KeyValuePair<string, string> idAnagrafico = new KeyValuePair<string, string>(chiaveId, valoreId);
                    // The patient is converted for DEMAT together with the resolved (key, value)
                    // identifier pair.
                    paziente = datiPaziente.GetPazienteDemat(idAnagrafico);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return paziente;
        }

        /// <summary>
        /// Takes the current user's id from the IMillewin session and resolves it through the
        /// per-user cache method, so a cached professional is reused. With no IMillewin it returns
        /// null.
        /// </summary>
        private static User LoadUtenteCorrente(GateParameters o)
        {
            User utente = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    IdMwUser idUtente = millewin.User.IdMw;
                    utente = GetProfessionistaFromGlbParams(o, idUtente);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return utente;
        }

        /// <summary>
        /// Queries Millewin directly, with no caching. Reaching here means the per-user key was
        /// missing from the gate dictionary.
        /// </summary>
        private static User LoadProfessionista(GateParameters o, IdMwUser idUtente)
        {
            User utente = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    utente = millewin.GetProfessionista(idUtente);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return utente;
        }

        /// <summary>
        /// A fiscal code with no matching user id returns null without querying further. A found id
        /// goes through the per-user cache before the database.
        /// </summary>
        private static User LoadProfessionistaByCodiceFiscale(GateParameters o, string codiceFiscale)
        {
            User utente = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    IdMwUser idUtente = millewin.GetIdMwProfessionistaByCodiceFiscale(codiceFiscale);
                    if (idUtente != null)
                    {
                        utente = GetProfessionistaFromGlbParams(o, idUtente);
                    }
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return utente;
        }

        /// <summary>
        /// Generates the referral XML from the database using the patient id, referral id and user
        /// id taken from the queue parameters. The text comes back as plain text, not Base64.
        /// </summary>
        private static string LoadImpegnativaXml(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            string xml = string.Empty;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string idPaziente = x.GetParameter("");
                    string idImpegnativa = x.GetParameter("");
                    IdMwUser idUtente = IdMwUser.GetIdMw(x.GetParameter(""));
                    xml = millewin.GeneraPublImpegnativaStringLight(idPaziente, idImpegnativa, idUtente.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return xml;
        }

        /// <summary>
        /// Returns an empty string when no IMillewin is present or on a logged error. Otherwise it
        /// returns whatever Millewin gives for this holder's option.
        /// </summary>
        private static string LoadOpzionePerAssociante(GateParameters o, string codiceFiscale, string nomeOpzione)
        {
            string valore = string.Empty;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    valore = millewin.GetOpzionePerAssociante(codiceFiscale, nomeOpzione);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return valore;
        }

        /// <summary>
        /// Chooses whose credentials to load before asking DaoTools for them. Any failure,
        /// including a null holder, is logged and gives null credentials.
        /// </summary>
        private static Credentials LoadCredenzialiDemat(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Credentials credenziali = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string codiceRegione = x.GetParameter("").ToUpper();
                    bool isTest = x.GetParameter("").Trim().ToLower() == "";
                    User utente = GetUtenteCorrenteFromGlbParams(o);
                    User titolare = DEMAT_client.GetTitolareFromGlbParams(o, x);
                    User intestatario;
                    // When the region matches any of these six fixed codes, the current user is
                    // always the credential holder. For other regions, DaoTools decides among the
                    // current user and the owner using the credential id.
                    if (codiceRegione.Equals("") || codiceRegione.Equals("") || codiceRegione.Equals("") || codiceRegione.Equals("") || codiceRegione.Equals("") || codiceRegione.Equals(""))
                    {
                        intestatario = utente;
                    }
                    else
                    {
                        string idCredenziali = DaoTools.GetIdCredenzialiPerDemat(codiceRegione, isTest);
                        intestatario = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.Demat, utente, titolare, idCredenziali, millewin, false, "");
                    }
                    // The holder's fiscal code selects the stored credentials. If the holder is
                    // null, this throws inside the try and the result is null.
                    credenziali = DaoTools.GetCredenzialiPerDemat(codiceRegione, isTest, intestatario.CodiceFiscale, millewin);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return credenziali;
        }

        /// <summary>
        /// Resolves the prescription holder first, then loads that holder's credentials through
        /// DaoTools' proxy-aware lookup and turns them into DEMAT credentials for the same id.
        /// </summary>
        private static Credentials LoadCredenzialiNRx(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Credentials credenziali = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);
                    string codiceRegione = x.GetParameter("").ToUpper();
                    bool isTest = x.GetParameter("").Trim().ToLower() == "";
                    string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(codiceRegione, isTest);
                    credenziali = DaoTools.GetCredenzialsWithProxyByMillewin(idCredenziali, intestatario.CodiceFiscale, true, millewin)
                        .GetCredenzialiDemat(idCredenziali, intestatario.CodiceFiscale);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return credenziali;
        }

        /// <summary>
        /// Reads the address and port as global Millewin options and fills defaults for missing
        /// values. Because the IMillewin check does not cover the defaults, a missing IMillewin
        /// still gives an address and port rather than null.
        /// </summary>
        private static Tuple<string, string> LoadIndirizzoServer(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Tuple<string, string> indirizzoServer = null;
            // This prefix is computed outside the try, so an exception from the parameter lookup
            // here reaches the caller instead of being logged.
            string prefisso = x.GetParameter("").Trim().ToLower() == "" ? "" : "";
            try
            {
                string indirizzo = string.Empty;
                string porta = string.Empty;
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    indirizzo = millewin.GetOpzione(TipoOpzione.Globale, "" + prefisso + "");
                    porta = millewin.GetOpzione(TipoOpzione.Globale, "" + prefisso + "");
                }
                // An empty or missing address option falls back to the Millewin server IP from
                // GenericUtils.
                if (string.IsNullOrEmpty(indirizzo))
                {
                    indirizzo = GenericUtils.GetMillewinServerIp();
                }
                // An empty or missing port option falls back to a fixed default port.
                if (string.IsNullOrEmpty(porta))
                {
                    porta = "";
                }
                indirizzoServer = Tuple.Create(indirizzo, porta);
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return indirizzoServer;
        }

        /// <summary>
        /// Reads the address and port as options of the prescription holder. Unlike
        /// LoadIndirizzoServer it applies no defaults, and it returns null when no IMillewin is
        /// present.
        /// </summary>
        private static Tuple<string, string> LoadIndirizzoServerAssociante(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            Tuple<string, string> indirizzoServer = null;
            string prefisso = x.GetParameter("").Trim().ToLower() == "" ? "" : "";
            // The holder lookup runs outside the try, so its exceptions are not logged here. A
            // null holder instead fails inside the try and gives null.
            User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string indirizzo = millewin.GetOpzionePerAssociante(intestatario.CodiceFiscale, prefisso + "");
                    string porta = millewin.GetOpzionePerAssociante(intestatario.CodiceFiscale, prefisso + "");
                    indirizzoServer = Tuple.Create(indirizzo, porta);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return indirizzoServer;
        }

        /// <summary>
        /// Asks Millewin for the patient's private identifier under the given key. Any failure is
        /// logged and leaves an empty string.
        /// </summary>
        private static string LoadIdPrivatoPaziente(GateParameters o, string chiaveId, IdMwPatient idPaziente)
        {
            string valore = string.Empty;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    valore = millewin.GetIdPrivatoMedTrackPaziente(chiaveId, idPaziente.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return valore;
        }

        /// <summary>
        /// Reads one extended field of the referral identified by the queue parameters. An empty
        /// string means no IMillewin was present or an error was logged.
        /// </summary>
        private static string LoadExtendedImpegnativa(GateParameters o, Dictionary<string, QueueParameter> x, string nomeCampo)
        {
            string valore = string.Empty;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string idPaziente = x.GetParameter("");
                    string idImpegnativa = x.GetParameter("");
                    valore = millewin.GetExtendedImpegnativa(new IdMwPatient(idPaziente), idImpegnativa, nomeCampo);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return valore;
        }

        /// <summary>
        /// Locks the stored password for this credential id and fiscal code, acting as the current
        /// Millewin user. With no IMillewin it does nothing.
        /// </summary>
        internal static void LockPassword(GateParameters o, string idCredenziali, string codiceFiscale)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.LockPassword(idCredenziali, codiceFiscale, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Deletes the stored password for this credential id and fiscal code. Errors are logged
        /// only, so the caller cannot tell whether the deletion happened.
        /// </summary>
        internal static void DeletePassword(GateParameters o, string idCredenziali, string codiceFiscale)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.DeletePassword(idCredenziali, codiceFiscale, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Deletes the stored PIN for the same credential-id and fiscal-code pair. It is skipped
        /// silently when there is no IMillewin.
        /// </summary>
        internal static void DeletePin(GateParameters o, string idCredenziali, string codiceFiscale)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.DeletePin(idCredenziali, codiceFiscale, millewin.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Saves the credentials for their own holder and id. The PIN flag is true only when
        /// Pincode is non-empty. A null credenziali throws inside the try and is logged.
        /// </summary>
        internal static void SetCredenziali(GateParameters o, Credentials credenziali)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    EncryptedCredentialsWrapper.SetCredenziali(
                        credenziali.IdCredenziali,
                        !string.IsNullOrEmpty(credenziali.Pincode),
                        credenziali.CodiceFiscaleIntestatario,
                        millewin.User,
                        new Credenziali
                        {
                            Username = credenziali.Username,
                            Password = credenziali.Password,
                            Pincode = credenziali.Pincode
                        },
                        null,
                        "");
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Writes one extended field on the referral identified by the queue parameters. The
        /// overload below writes several fields in one call.
        /// </summary>
        internal static void SetExtendedImpegnativa(GateParameters o, Dictionary<string, QueueParameter> x, string nomeCampo, string valore)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string idPaziente = x.GetParameter("");
                    string idImpegnativa = x.GetParameter("");
                    millewin.SetExtendedImpegnativa(new IdMwPatient(idPaziente), idImpegnativa, nomeCampo, valore);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Passes the whole list to Millewin in one call instead of writing each field on its own.
        /// </summary>
        internal static void SetExtendedImpegnativa(GateParameters o, Dictionary<string, QueueParameter> x, List<KeyValuePair<string, string>> valori)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    string idPaziente = x.GetParameter("");
                    string idImpegnativa = x.GetParameter("");
                    millewin.SetExtendedImpegnativa(new IdMwPatient(idPaziente), idImpegnativa, valori);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Aborts the referral identified by the patient and referral ids in the queue parameters.
        /// Failures are logged, not reported to the caller.
        /// </summary>
        internal static void AbortImpegnativa(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    IdMwPatient idPaziente = new IdMwPatient(x.GetParameter(""));
                    string idImpegnativa = x.GetParameter("");
                    millewin.AbortImpegnativa(idPaziente, idImpegnativa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }

        /// <summary>
        /// Looks up the owning professional's id for the queue's patient. It returns null when
        /// there is no IMillewin or when the lookup fails.
        /// </summary>
        internal static IdMwUser GetIdTitolareFromPaziente(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            IdMwUser idTitolare = null;
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    DEMAT_client.LogInfo("", null, "");
                    IdMwPatient idPaziente = new IdMwPatient(x.GetParameter(""));
                    idTitolare = IdMwUser.GetIdMw(millewin.GetIdTitolareFromIdPaziente(idPaziente));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
            return idTitolare;
        }

        /// <summary>
        /// Records the current user as the referral's assignee by writing their IdEsa into an
        /// extended field, then logs both names. A null current user throws inside the try and is
        /// only logged.
        /// </summary>
        internal static void AssegnaImpegnativaAUtenteCorrente(GateParameters o, Dictionary<string, QueueParameter> x)
        {
            try
            {
                IMillewin millewin = (IMillewin)o.GetParameter("");
                if (millewin != null)
                {
                    User utente = GetUtenteCorrenteFromGlbParams(o);
                    IdMwUser idTitolare = IdMwUser.GetIdMw(x.GetParameter(""));
                    string idImpegnativa = x.GetParameter("");
                    IdMwPatient idPaziente = new IdMwPatient(x.GetParameter(""));
                    millewin.SetExtendedImpegnativa(idPaziente, idImpegnativa, "", utente.IdMw.IdEsa);
                    // The owner is resolved only for the log line. If the lookup gives null, the
                    // ?. operators leave the owner's names blank instead of throwing.
                    User titolare = GetProfessionistaFromGlbParams(o, idTitolare);
                    DEMAT_client.LogInfo("" + utente.Nome + "" + utente.Cognome + "" + titolare?.Nome + "" + titolare?.Cognome + "", null, "");
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.LogError("" + ex.Message, ex, "");
            }
        }
    }
}
