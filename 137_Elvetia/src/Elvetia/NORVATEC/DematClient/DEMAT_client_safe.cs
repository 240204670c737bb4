/*
 * Looks up patient, user, professional, credential, prescription and option data in layers. Each
 * safe_ method first checks glb_params.Parameter for a value the gate stored under a fixed or
 * derived key. Many then check the queue parameters, and when these miss they call a fallback,
 * usually a private mw_ helper that works with the object stored under "datamanager". The mw_
 * helpers, and the internal write methods further down (credential lock and delete, extended
 * prescription values, abort, signer takeover), catch exceptions inside their try blocks, log them
 * through DEMAT_client.LogError and return null, empty or nothing. Nothing here writes back into
 * glb_params, so repeated calls repeat the same lookups. safe_GetPaziente departs from this error
 * rule: when no source yields a patient, it rebuilds one from the prescription XML and lets errors
 * from that step escape.
 */
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Utility;
using Beans;
using Beans.Commons;
using DAO.Millewin;

namespace Elvetia.NORVATEC.DematClient
{
    /// <summary>
    /// Holds no fields: every method works only from the GateParameters and queue-parameter
    /// dictionary it is given, so what a caller puts in glb_params.Parameter before a call decides
    /// which source answers.
    /// </summary>
    internal static class DEMAT_client_safe
    {
        #region GENERALI
        
        #region Estrazione Dati

        /// <summary>
        /// Tries the gate's "paziente_corrente" entry, then mw_GetPaziente. If both give null, it
        /// builds a Patient from the prescription XML returned by
        /// safe_GeneraPublImpegnativaStringLight. When that text is empty, only CodiceFiscale is
        /// set, from the CfAssistitoMw queue parameter. Whenever the method returns normally, the
        /// result is non-null, though many fields may be null or at their default.
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Beans.Patient safe_GetPaziente(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Eu.Teltaza.MilleCommons.Beans.Patient paziente = null;
            string keyPaz = "paziente_corrente";
            // The stored value is cast directly: an entry of another type throws
            // InvalidCastException here, outside any try block, and an entry holding null falls
            // through to the XML rebuild below.
            if (glb_params.Parameter.ContainsKey(keyPaz))
            {
                paziente = (Eu.Teltaza.MilleCommons.Beans.Patient)glb_params.Parameter[keyPaz];
            }
            else
            {
                // mw_GetPaziente yields null both for the data manager type it skips and when
                // loading fails, and that null is what sends those cases into the XML rebuild.
                paziente = mw_GetPaziente(glb_params, parametri);
            }
            if (paziente == null)
            {
                // The rebuild starts from an empty Patient, so any field not found in the XML
                // keeps the value the constructor gives it.
                paziente = new Eu.Teltaza.MilleCommons.Beans.Patient();
                try
                {
                    // This helper logs and swallows its own errors and returns an empty string on
                    // failure, so a decoding problem ends in the fiscal-code-only branch below
                    // rather than in an exception.
                    string strPaz = safe_GeneraPublImpegnativaStringLight(glb_params, parametri);
                    if (!string.IsNullOrEmpty(strPaz))
                    {
                        // Malformed XML makes Parse throw; the catch below rethrows it, so a bad
                        // document reaches the caller without being logged here.
                        System.Xml.Linq.XDocument pazXml = System.Xml.Linq.XDocument.Parse(strPaz);
                        if (pazXml != null)
                        {
                            // Descendants matches at any depth, so each element below is found
                            // wherever it sits under PAZIENTE. With several matches FirstOrDefault
                            // takes the first in document order, and with more than one PAZIENTE
                            // each field is taken independently. A missing element gives null
                            // through the ?. chain instead of throwing.
                            var pazientiXml = pazXml.Descendants("Elenco_pazienti");
                            var pazienteXml = pazientiXml?.Descendants("PAZIENTE");
                            paziente.CodiceSanitario = pazienteXml?.Descendants("codice_sanitario")?.FirstOrDefault()?.Value;
                            paziente.AssistitoSsn = pazienteXml?.Descendants("assistito_ssn")?.FirstOrDefault()?.Value;
                            paziente.Cognome = pazienteXml?.Descendants("PERSONA")?.Descendants("cognome")?.FirstOrDefault()?.Value;
                            paziente.Nome = pazienteXml?.Descendants("PERSONA")?.Descendants("nome_persona")?.FirstOrDefault()?.Value;
                            paziente.CodiceFiscale = pazienteXml?.Descendants("PERSONA")?.Descendants("codice_fiscale")?.FirstOrDefault()?.Value;
                            paziente.Titolo = pazienteXml?.Descendants("PERSONA")?.Descendants("titolo")?.FirstOrDefault()?.Value;
                            // Only the exact text "M" gives Sesso.M. "F", a lower-case "m", an
                            // empty value and a missing element all give Sesso.F.
                            paziente.Sesso = pazienteXml?.Descendants("PERSONA")?.Descendants("sesso")?.FirstOrDefault()?.Value == "M" ? Eu.Teltaza.MilleCommons.Beans.Sesso.M : Eu.Teltaza.MilleCommons.Beans.Sesso.F;
                            paziente.Email = pazienteXml?.Descendants("PERSONA")?.Descendants("e-mail")?.FirstOrDefault()?.Value;
                            paziente.Cellulare = pazienteXml?.Descendants("PERSONA")?.Descendants("telefono_cellulare")?.FirstOrDefault()?.Value;
                            paziente.Telefono = pazienteXml?.Descendants("PERSONA")?.Descendants("telefono")?.FirstOrDefault()?.Value;
                            paziente.NascitaComune = new Eu.Teltaza.MilleCommons.Beans.Comune();
                            // Narrowing to NASCITA matters because the same element names comune,
                            // codice_comune_istat and sigla_provincia are also read under
                            // RESIDENZA and DOMICILIO below. Without it, FirstOrDefault would take
                            // whichever occurrence comes first.
                            paziente.NascitaComune.Nome = pazienteXml?.Descendants("PERSONA")?.Descendants("NASCITA")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            paziente.NascitaComune.CodiceIstat = pazienteXml?.Descendants("PERSONA")?.Descendants("NASCITA")?.Descendants("codice_comune_istat")?.FirstOrDefault()?.Value;
                            paziente.NascitaComune.Provincia = pazienteXml?.Descendants("PERSONA")?.Descendants("NASCITA")?.Descendants("sigla_provincia")?.FirstOrDefault()?.Value;
                            System.DateTime nD;

                            // TryParse uses the current culture. If the text is missing or cannot
                            // be parsed, nD stays default(DateTime), that is DateTime.MinValue,
                            // and that value is stored, so an unknown birth date shows up as
                            // MinValue rather than null.
                            System.DateTime.TryParse(pazienteXml?.Descendants("PERSONA")?.Descendants("NASCITA")?.Descendants("data_evento")?.FirstOrDefault()?.Value, out nD);

                            paziente.NascitaData = nD;

                            System.DateTime dD;
                            // The death date is searched anywhere below PAZIENTE, not only inside
                            // PERSONA; an absent DECESSO element also gives DateTime.MinValue.
                            System.DateTime.TryParse(pazienteXml?.Descendants("DECESSO")?.Descendants("data_evento")?.FirstOrDefault()?.Value, out dD);

                            paziente.DecessoData = dD;

                            paziente.Residenza = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();
                            paziente.Residenza.Via = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("via_piazza")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Numero = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("numero_civico")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Cap = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("cap")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Comune.Nome = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Comune.CodiceIstat = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("codice_comune_istat")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Comune.CodiceRegione = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("codice_regione")?.FirstOrDefault()?.Value;
                            paziente.Residenza.Comune.Provincia = pazienteXml?.Descendants("PERSONA")?.Descendants("RESIDENZA")?.Descendants("INDIRIZZO")?.Descendants("sigla_provincia")?.FirstOrDefault()?.Value;
                            // The address-level Provincia copies the comune's sigla_provincia, so
                            // both properties hold the same value afterwards.
                            paziente.Residenza.Provincia = paziente.Residenza.Comune.Provincia;

                            paziente.Domicilio = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();
                            // The domicile uses the same paths as the residence with DOMICILIO in
                            // place of RESIDENZA; that element name is the only thing that keeps
                            // the two addresses apart.
                            paziente.Domicilio.Via = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("via_piazza")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Numero = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("numero_civico")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Cap = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("cap")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Comune.Nome = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Comune.CodiceIstat = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("codice_comune_istat")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Comune.CodiceRegione = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("codice_regione")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Comune.Provincia = pazienteXml?.Descendants("PERSONA")?.Descendants("DOMICILIO")?.Descendants("INDIRIZZO")?.Descendants("sigla_provincia")?.FirstOrDefault()?.Value;
                            paziente.Domicilio.Provincia = paziente.Domicilio.Comune.Provincia;

                            // Card data comes from the TEAM element under PERSONA. Each of the
                            // four identifiers is read separately and may be null on its own.
                            paziente.CodiceTesseraSanitaria = pazienteXml?.Descendants("PERSONA")?.Descendants("TEAM")?.Descendants("numero_tessera")?.FirstOrDefault()?.Value;
                            paziente.CodiceNazioneTessera = pazienteXml?.Descendants("PERSONA")?.Descendants("TEAM")?.Descendants("codice_nazione")?.FirstOrDefault()?.Value;
                            paziente.IdentificativoIstituzioneTessera = pazienteXml?.Descendants("PERSONA")?.Descendants("TEAM")?.Descendants("codice_identificativo_istituzione")?.FirstOrDefault()?.Value;
                            paziente.IdentificativoPersonaleTessera = pazienteXml?.Descendants("PERSONA")?.Descendants("TEAM")?.Descendants("codice_identificativo_personale")?.FirstOrDefault()?.Value;
                            System.DateTime sD;

                            // A missing or unparsable data_scadenza leaves the expiry at
                            // DateTime.MinValue.
                            System.DateTime.TryParse(pazienteXml?.Descendants("PERSONA")?.Descendants("TEAM")?.Descendants("data_scadenza")?.FirstOrDefault()?.Value, out sD);

                            paziente.ScadenzaTesseraSantiaria = sD;

                            paziente.AslAssistenza = new Eu.Teltaza.MilleCommons.Beans.Asl();
                            // Two Asl objects are filled from ASL_DI_ASSISTENZA and
                            // ASL_DI_APPARTENENZA with identical inner paths, so a document
                            // holding only one of them leaves the other's fields null.
                            paziente.AslAssistenza.Codice = pazienteXml?.Descendants("ASL_DI_ASSISTENZA")?.Descendants("ASL")?.Descendants("codice_asl")?.FirstOrDefault()?.Value;
                            paziente.AslAssistenza.Provincia = pazienteXml?.Descendants("ASL_DI_ASSISTENZA")?.Descendants("ASL")?.Descendants("provincia")?.FirstOrDefault()?.Value;
                            paziente.AslAssistenza.CodiceRegione = pazienteXml?.Descendants("ASL_DI_ASSISTENZA")?.Descendants("ASL")?.Descendants("codice_regione")?.FirstOrDefault()?.Value;
                            paziente.AslAppartenenza = new Eu.Teltaza.MilleCommons.Beans.Asl();
                            paziente.AslAppartenenza.Codice = pazienteXml?.Descendants("ASL_DI_APPARTENENZA")?.Descendants("ASL")?.Descendants("codice_asl")?.FirstOrDefault()?.Value;
                            paziente.AslAppartenenza.Provincia = pazienteXml?.Descendants("ASL_DI_APPARTENENZA")?.Descendants("ASL")?.Descendants("provincia")?.FirstOrDefault()?.Value;
                            paziente.AslAppartenenza.CodiceRegione = pazienteXml?.Descendants("ASL_DI_APPARTENENZA")?.Descendants("ASL")?.Descendants("codice_regione")?.FirstOrDefault()?.Value;
                            // The project id is upper-cased before it serves both as the attribute
                            // value to match and as the key of IdAnagraficoDiProgetto.
                            var project_id = parametri.GetParameter("Progetto").ToUpper();
                            // Picks the first id_esterno whose fonte attribute equals the
                            // upper-cased project id, compared case-sensitively. With Progetto
                            // "abc", only fonte="ABC" matches, not fonte="abc". A missing fonte
                            // attribute casts to null and never matches.
                            var idDelPazInTrackPriv = pazienteXml?
                                .Descendants("ELENCO_ID_ESTERNI")?
                                .Descendants("id_esterno")?
                                .FirstOrDefault(x => (string)x.Attribute("fonte") == project_id)?.Value;                                                        
                            // When no id_esterno matches, the pair still carries the project id,
                            // with an empty string as its value rather than null.
                            paziente.IdAnagraficoDiProgetto = new KeyValuePair<string, string>(project_id, idDelPazInTrackPriv ?? string.Empty);
                        }
                    }
                    else
                    {
                        // Without prescription XML the patient carries only the fiscal code passed
                        // in the queue; every other field keeps the constructor's value.
                        paziente.CodiceFiscale = parametri.GetParameter("CfAssistitoMw");
                    }
                }
                catch (Exception)
                {
                    // Errors from the rebuild, such as an XML parse failure, propagate to the
                    // caller with their original stack trace and are not logged.
                    throw;
                }
            }
            // The patient may be only partly filled: fields absent from the XML stay null or
            // DateTime.MinValue.
            return paziente;
        }

        /// <summary>
        /// Returns the gate-supplied "utente_corrente" entry when present, otherwise resolves the
        /// user through the data manager. The result is null when no data manager is available or
        /// the lookup fails.
        /// </summary>
        internal static Beans.User safe_GetUtenteCorrente(GateParameters glb_params)
        {
            Beans.User user = null;
            string keyUser = "utente_corrente";
            if (glb_params.Parameter.ContainsKey(keyUser))
            {
                user = (Beans.User)glb_params.Parameter[keyUser];
            }
            else
            {
                user = mw_GetUtenteCorrente(glb_params);
            }
            return user;
        }

        /// <summary>
        /// Looks up a professional by the IdEsa of the given id. The gate can supply one in advance
        /// under "professionista_by_id_mw_" plus that IdEsa; for example, IdEsa "17" gives the key
        /// "professionista_by_id_mw_17". Otherwise the data manager is asked, and null comes back
        /// on failure.
        /// </summary>
        internal static Beans.User safe_GetProfessionistaByIdMw(GateParameters glb_params, Beans.IdMwUser idMwProfessionista)
        {
            Beans.User professionista = null;
            string keyProf = "professionista_by_id_mw_" + idMwProfessionista.IdEsa;
            if (glb_params.Parameter.ContainsKey(keyProf))
            {
                professionista = (Beans.User)glb_params.Parameter[keyProf];
            }
            else
            {
                professionista = mw_GetProfessionistaByIdMw(glb_params, idMwProfessionista);
            }
            return professionista;
        }

        /// <summary>
        /// Same pattern keyed by fiscal code: "professionista_by_cf_" plus the code exactly as
        /// passed, with no trimming or case change. The gate entry must therefore use the same
        /// string. The fallback first maps the code to an id and then reuses the id-based lookup.
        /// </summary>
        internal static Beans.User safe_GetProfessionistaByCF(GateParameters glb_params, string cfProfessionista)
        {
            Beans.User professionista = null;
            string keyProf = "professionista_by_cf_" + cfProfessionista;
            if (glb_params.Parameter.ContainsKey(keyProf))
            {
                professionista = (Beans.User)glb_params.Parameter[keyProf];
            }
            else
            {
                professionista = mw_GetProfessionistaByCF(glb_params, cfProfessionista);
            }
            return professionista;
        }

        /// <summary>
        /// Returns the prescription XML text. Gate and queue values are expected as Base64 of UTF-8
        /// bytes and are decoded here; for example, "PGE+" becomes "&lt;a&gt;". The data-manager
        /// fallback returns plain text. Any failure is logged and yields an empty string.
        /// </summary>
        internal static string safe_GeneraPublImpegnativaStringLight(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            string impegnativa = string.Empty;
            try
            {
                string keyImp = "PublImpegnativa";
                if (glb_params.Parameter.ContainsKey(keyImp))
                {
                    // Invalid Base64, or a stored value that is not a string, throws here and is
                    // caught below. The caller then receives an empty string, and the data manager
                    // is not consulted.
                    impegnativa = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)glb_params.Parameter[keyImp]));
                }
                else if (parametri.ContainsKey(keyImp))
                {
                    // The queue value is read only when the gate has no entry, and it must be
                    // Base64 as well.
                    impegnativa = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(parametri.GetParameter(keyImp)));
                }
                else
                {
                    impegnativa = mw_GeneraPublImpegnativaStringLight(glb_params, parametri);
                }
            }
            catch (Exception e)
            {
                // The empty result returned after this log is what makes safe_GetPaziente fall
                // back to a patient holding only the fiscal code.
                DEMAT_client.LogError("Eccezione nella generazione impegnativa: " + e.Message, e, "");
            }
            return impegnativa;
        }

        /// <summary>
        /// Reads an option for an associante. The option name is used directly as the gate and
        /// queue key, except "codice_asl_pre_accorpamento", which is looked up there as
        /// "CodiceAslPreAccorpamento".
        /// </summary>
        internal static string safe_GetOpzionePerAssociante(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri, string cfAssociante, string nomeOpzione)
        {
            string opzione = string.Empty;
            string keyOpz = nomeOpzione;
            keyOpz = nomeOpzione.Equals("codice_asl_pre_accorpamento") ? "CodiceAslPreAccorpamento" : keyOpz;
            if (glb_params.Parameter.ContainsKey(keyOpz))
            {
                opzione = (string)glb_params.Parameter[keyOpz];
            }
            else if (parametri.ContainsKey(keyOpz))
            {
                opzione = parametri.GetParameter(keyOpz);
            }
            else
            {
                // The data manager receives the original nomeOpzione, not the renamed key. The
                // associante's fiscal code is used only on this path, and a failed query leaves
                // the empty string.
                opzione = mw_GetOpzionePerAssociante(glb_params, cfAssociante, nomeOpzione);
            }
            return opzione;
        }

        /// <summary>
        /// Finds the credentials for the DEMAT service. DaoTools supplies the credential id from
        /// the upper-cased project and the flag below, and the gate or queue key is that id plus
        /// "_uid". A gate entry must already be a Credentials object; a queue entry is assembled by
        /// DEMAT_client for the current user's fiscal code; otherwise the data manager is asked.
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Beans.Credentials safe_GetCredenzialiPerDemat(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Eu.Teltaza.MilleCommons.Beans.Credentials credenziali = null;
            var project_id = parametri.GetParameter("Progetto").ToUpper();
            // The flag passed on is true exactly when ConcessoSsn, trimmed and lower-cased, reads
            // "false": " False " counts, while "no" or an empty value does not.
            bool concessoSsn = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
            string idCredenziali = DaoTools.GetIdCredenzialiPerDemat(project_id, concessoSsn);
            // An id of "ABC" gives the key "ABC_uid". Only the key's presence is tested here; on
            // the queue path DEMAT_client reads the credential fields itself.
            string key = idCredenziali + "_uid";
            if (glb_params.Parameter.ContainsKey(key))
            {
                credenziali = (Eu.Teltaza.MilleCommons.Beans.Credentials)glb_params.Parameter[key];
            }
            else if (parametri.ContainsKey(key))
            {
                // Queue-based credentials are bound to the current user's fiscal code. If no
                // current user can be resolved, the result stays null and the data manager is not
                // tried.
                Beans.User idUtente = safe_GetUtenteCorrente(glb_params);
                if (idUtente != null)
                    credenziali = DEMAT_client.GetCredenzialiFromQueueParameters(parametri, idCredenziali, idUtente.CodiceFiscale);
            }
            else
            {
                credenziali = mw_GetCredenzialiPerDemat(glb_params, parametri);
            }
            return credenziali;
        }

        /// <summary>
        /// Same order as safe_GetCredenzialiPerDemat, but for the NRx service. The credential id
        /// comes from DaoTools.GetIdCredenzialiPerNRx, and queue credentials are bound to the
        /// prescription holder resolved by DEMAT_client, not to the current user.
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Beans.Credentials safe_GetCredenzialiPerNRx(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Eu.Teltaza.MilleCommons.Beans.Credentials credenziali = null;
            var project_id = parametri.GetParameter("Progetto").ToUpper();
            bool concessoSsn = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
            string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(project_id, concessoSsn);
            string key = idCredenziali + "_uid";
            if (glb_params.Parameter.ContainsKey(key))
            {
                credenziali = (Eu.Teltaza.MilleCommons.Beans.Credentials)glb_params.Parameter[key];
            }
            else if (parametri.ContainsKey(key))
            {
                // The holder is resolved from gate and queue parameters, and its fiscal code
                // selects which queue credentials apply.
                Beans.User idUtente = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);
                credenziali = DEMAT_client.GetCredenzialiFromQueueParameters(parametri, idCredenziali, idUtente.CodiceFiscale);
            }
            else
            {
                credenziali = mw_GetCredenzialiPerNRx(glb_params, parametri);
            }
            return credenziali;
        }

        /// <summary>
        /// Returns the prescription id from the gate's "nre_per_demat" entry, then from the queue
        /// row's own extended data, and finally from DEMAT_client's request to the external client.
        /// Unlike the other lookups, its second source is the row itself, not a parameter
        /// dictionary.
        /// </summary>
        internal static string safe_GetNRx(GateParameters glb_params, Beans.QueueRow prescriptionRow)
        {
            string idDEFP = string.Empty;
            // The row's DataExt is decoded before any source is checked, so it is parsed even when
            // the gate entry is the one used.
            var paramsDict = prescriptionRow.DataExt.DecodeFromParamsXml();
            string key = "nre_per_demat";
            if (glb_params.Parameter.ContainsKey(key))
            {
                idDEFP = (string)glb_params.Parameter[key];
            }
            else if (paramsDict.ContainsKey(key))
            {
                idDEFP = paramsDict.GetParameter(key);
            }
            else
            {
                idDEFP = DEMAT_client.GetNRxFromTeldemexClient(glb_params, prescriptionRow);
            }
            return idDEFP;
        }

        internal static Tuple<string, string> safe_GetNRxServerIp(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Tuple<string, string> serverIpCoupleFromMw = null;
            // Service type: ConcessoSsn reading "false" after Trim and ToLower selects "NRC"; any
            // other value selects "NRE".
            string tipoNRx = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false" ? "NRC" : "NRE";
            string keyOp1 = @"OPZIONI\\" + tipoNRx + "_server_ip";
            string keyOp2 = @"OPZIONI\\" + tipoNRx + "_server_port";
            // Only the ip key decides which source is used. The port is then read from that same
            // source, so the gate or queue has to supply both values together.
            if (glb_params.Parameter.ContainsKey(keyOp1))
            {
                string ip = (string)glb_params.Parameter[keyOp1];
                string port = (string)glb_params.Parameter[keyOp2];
                serverIpCoupleFromMw = Tuple.Create(ip, port);
            }
            else if (parametri.ContainsKey(keyOp1))
            {
                string ip = parametri.GetParameter(keyOp1);
                string port = parametri.GetParameter(keyOp2);
                serverIpCoupleFromMw = Tuple.Create(ip, port);
            }
            else
            {
                // The fallback fills in defaults, so it returns a pair unless an exception occurs
                // inside it.
                serverIpCoupleFromMw = mw_GetNRxServerIp(glb_params, parametri);
            }
            return serverIpCoupleFromMw;
        }

        /// <summary>
        /// Returns the automatic-download pair for NRC or NRE: Item1 holds the "_auto" option and
        /// Item2 the "_id_eff" option. The type is chosen from ConcessoSsn as for the server pair;
        /// for example, ConcessoSsn "true" reads "NRE_auto" and "NRE_id_eff". As there, the first
        /// key's presence picks the source for both values.
        /// </summary>
        internal static Tuple<string, string> safe_GetNRxOpzioniPerScaricoAutomatico(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Tuple<string, string> serverIpCoupleFromMw = null;
            string tipoNRx = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false" ? "NRC" : "NRE";
            string key1 = tipoNRx + "_auto";
            string key2 = tipoNRx + "_id_eff";
            if (glb_params.Parameter.ContainsKey(key1))
            {
                string auto = (string)glb_params.Parameter[key1];
                string idEff = (string)glb_params.Parameter[key2];
                serverIpCoupleFromMw = Tuple.Create(auto, idEff);
            }
            else if (parametri.ContainsKey(key1))
            {
                string auto = parametri.GetParameter(key1);
                string idEff = parametri.GetParameter(key2);
                serverIpCoupleFromMw = Tuple.Create(auto, idEff);
            }
            else
            {
                serverIpCoupleFromMw = mw_GetNRxOpzioniPerScaricoAutomatico(glb_params, parametri);
            }
            return serverIpCoupleFromMw;
        }

        /// <summary>
        /// Returns the patient's id within a project. A gate entry under
        /// "id_anagrafico_di_progetto" has a fixed key, so it is returned whatever project and
        /// patient are asked for. Otherwise the data manager is queried. Queue parameters are not
        /// consulted.
        /// </summary>
        internal static string safe_GetIdAnagraficoDiProgetto(GateParameters glb_params, string projectId, Beans.IdMwPatient patientId)
        {
            string idAssExt = string.Empty;
            //Se IdAssExt non è vuoto 
            //probabilmente è stato settato dal gate in modo proprietario, lo utilizzo
            string keyKv = "id_anagrafico_di_progetto";
            if (glb_params.Parameter.ContainsKey(keyKv))
            {
                idAssExt = (string)glb_params.Parameter[keyKv];
            }
            else
            {
                idAssExt = mw_GetIdAnagraficoDiProgetto(glb_params, projectId, patientId);
            }                           
            return idAssExt;
        }

        /// <summary>
        /// Reads one extended prescription value by option name. The gate or queue key is
        /// "GetExtendedImpegnativa_" plus the name, for example
        /// "GetExtendedImpegnativa_FIRMATARIO". The data manager is asked with the bare name.
        /// </summary>
        internal static string safe_GetExtendedImpegnativa(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri, string nomeOpzione)
        {
            string opzione = string.Empty;
            string key = "GetExtendedImpegnativa_" + nomeOpzione;
            if (glb_params.Parameter.ContainsKey(key))
            {
                opzione = (string)glb_params.Parameter[key];
            }
            else if(parametri.ContainsKey(key))
            {
                opzione = parametri.GetParameter(key);
            }
            else
            {
                opzione = mw_GetExtendedImpegnativa(glb_params, parametri, nomeOpzione);
            }
            return opzione;
        }
        #endregion

        #region Mw Fallback

        /// <summary>
        /// Estrae il paziente a partire dallIdAssistitoMw dei queueParameters
        /// </summary>
        /// <param name="glb_params"></param>
        /// <param name="parametri"></param>
        /// <returns></returns>
        private static Eu.Teltaza.MilleCommons.Beans.Patient mw_GetPaziente(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            // The caller depends on a null return: it comes back for the skipped data manager
            // type, when no data manager is present and when anything below throws.
            Eu.Teltaza.MilleCommons.Beans.Patient patient = null;
            try
            {                             
                // The data manager is whatever object the gate stored under "datamanager". A value
                // of another type makes the cast throw, and the catch turns that into a logged
                // null.
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                // The type is compared by its exact full name, so only that class, not a subclass,
                // skips loading here and leaves the patient to the XML path in safe_GetPaziente.
                if (IMw != null && IMw.GetType().FullName.Equals("DAO.Millewin.MillewinWeb"))
                {
                    //No-op
                }
                else if (IMw != null)
                {
                    //Recupero id progetto                  
                    var project_id = parametri.GetParameter("Progetto").ToUpper();
                    //Recupero idMw paziente
                    Beans.IdMwPatient idMwPatient = new Beans.IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
                    //Recupero il paziente 
                    Beans.Paziente paziente = IMw.GetPaziente(idMwPatient.IdEsa);
                    //Recupero ID del paziente nel progetto (tracciato_pazienti_privati nel caso di privati med/track)
                    string idAnagraficoDiProgetto;
                    // The null-conditional makes a null IdentificativoEsterno behave like an empty
                    // one, which falls back to the project-table lookup.
                    if (paziente.IdentificativoEsterno?.Count > 0)
                    {
                        // External ids already on the loaded patient take precedence; they are
                        // looked up with the upper-cased project id.
                        idAnagraficoDiProgetto = paziente.IdentificativoEsterno.GetParameter(project_id);
                    }
                    else
                    {
                        // Going through the safe_ method lets a gate-supplied
                        // "id_anagrafico_di_progetto" value take the place of the data manager's
                        // query.
                        idAnagraficoDiProgetto = safe_GetIdAnagraficoDiProgetto(glb_params, project_id, idMwPatient);
                    }                               
                    //Converto il paziente nel formato accettato dal gate
                    KeyValuePair<string, string> projectIdPair = new KeyValuePair<string, string>(project_id, idAnagraficoDiProgetto);
                    // The project-id pair travels with the converted patient, the same shape the
                    // XML path in safe_GetPaziente builds.
                    patient = paziente.GetPazienteDemat(projectIdPair);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento dati assistito: " + e.Message, e, "");
            }
            return patient;
        }


        private static Beans.User mw_GetUtenteCorrente(GateParameters glb_params)
        {
            Beans.User user = null;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    Beans.IdMwUser idMwUtenteCorrente = IMw.User.IdMw;
                    // IMw.User supplies only the id. The full User comes from the id-based lookup,
                    // so a gate entry keyed by that id is still used. The result is null without a
                    // data manager or on error.
                    user = safe_GetProfessionistaByIdMw(glb_params, idMwUtenteCorrente);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento dati utente: " + e.Message, e, "");                
            }
            return user;
        }

        /// <summary>
        /// Queries the data manager for a professional directly. Any exception is logged and null
        /// returned; null also comes back when no data manager was supplied.
        /// </summary>
        private static Beans.User mw_GetProfessionistaByIdMw(GateParameters glb_params, Beans.IdMwUser idMwProfessionista)
        {
            Beans.User professionista = null;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    professionista = IMw.GetProfessionista(idMwProfessionista);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento dati professionista: " + e.Message, e, "");
            }            
            return professionista;
        }

        /// <summary>
        /// Resolves in two steps: fiscal code to id through the data manager, then id to User
        /// through safe_GetProfessionistaByIdMw. An unknown code yields a null id, and therefore a
        /// null result, without a second query.
        /// </summary>
        private static Beans.User mw_GetProfessionistaByCF(GateParameters glb_params, string cfProfessionista)
        {
            Beans.User professionista = null;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    Beans.IdMwUser idMwProfessionista = IMw.GetIdMwProfessionistaByCodiceFiscale(cfProfessionista);
                    if (idMwProfessionista != null)
                    {
                        professionista = safe_GetProfessionistaByIdMw(glb_params, idMwProfessionista);
                    }
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento dati professionista da codice fiscale: " + e.Message, e, "");
            }
            return professionista;
        }

        /// <summary>
        /// Builds the prescription XML from three queue parameters: patient id, prescription id and
        /// the signer's id, of which only IdEsa is passed on. The text comes back plain, not
        /// Base64, unlike the gate and queue copies the caller decodes.
        /// </summary>
        private static string mw_GeneraPublImpegnativaStringLight(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            string impegnativa = string.Empty;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    //Recupero id mw paziente, impegnativa e firmatario
                    string idMwPaziente = parametri.GetParameter("IdAssistitoMw");
                    string idMwImpegnativa = parametri.GetParameter("IdImpegnativaMw");
                    Beans.IdMwUser idMwFirmatario = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
                    impegnativa = IMw.GeneraPublImpegnativaStringLight(idMwPaziente, idMwImpegnativa, idMwFirmatario.IdEsa); 
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nell'estrazione dati ricetta: " + e.Message, e, "");
            }
            return impegnativa;
        }

        /// <summary>
        /// Passes the request straight to the data manager; its answer, or an empty string on
        /// error, goes back to safe_GetOpzionePerAssociante unchanged.
        /// </summary>
        private static string mw_GetOpzionePerAssociante(GateParameters glb_params, string cfAssociante, string nomeOpzione)
        {
            string opzione = string.Empty;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    opzione = IMw.GetOpzionePerAssociante(cfAssociante, nomeOpzione);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero dati (GetOpzionePerAssociante): " + e.Message, e, "");
            }
            return opzione;
        }

        /// <summary>
        /// Loads DEMAT credentials through the data manager. It first chooses the credentials'
        /// owner: for six listed projects this is the current user, and for every other project
        /// DaoTools decides from the current user, the patient's titolare and the credential id.
        /// The owner's fiscal code then selects the credentials.
        /// </summary>
        private static Eu.Teltaza.MilleCommons.Beans.Credentials mw_GetCredenzialiPerDemat(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Eu.Teltaza.MilleCommons.Beans.Credentials credenziali = null;

            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    string project_id = parametri.GetParameter("Progetto").ToUpper();
                    bool concessoSsn = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";

                    // If the current user cannot be resolved, reading the owner's CodiceFiscale
                    // later throws; the catch logs it and the result stays null.
                    Beans.User idUtente = safe_GetUtenteCorrente(glb_params);

                    Beans.User intestatario;
                    // The titolare is resolved by DEMAT_client from gate and queue parameters and
                    // is passed to the DaoTools owner decision in the else branch.
                    Beans.User titolareAssistito = DEMAT_client.GetTitolareAssistitoFromGlbParams(glb_params, parametri);
                    // Progetto was upper-cased above, so these case-sensitive comparisons still
                    // match whatever case the parameter used; for example, "Lazio" becomes
                    // "LAZIO".
                    if (project_id.Equals("MELSARIX") || project_id.Equals("LANVEDOR") || project_id.Equals("CYVINIA") || project_id.Equals("OBDALIN") || project_id.Equals("EVRALIA") || project_id.Equals("LAZIO"))
                    {
                        intestatario = idUtente; // in questi progetti l'intestatario è il firmatario
                    }
                    else
                    {
                        // This is the same DaoTools id function the safe_ lookup uses, so the id
                        // here corresponds to the "_uid" key checked there.
                        string idCredenziali = DAO.Millewin.DaoTools.GetIdCredenzialiPerDemat(project_id, concessoSsn);
                        //chiamata mw
                        intestatario = DAO.Millewin.DaoTools.GetIntestatarioCorrente(DAO.Millewin.DaoTools.IntestatarioTypes.INTESTATARIO_CREDENZIALI_EFFETTIVO, idUtente, titolareAssistito, idCredenziali, IMw); 
                    }                        
                    //chiamata mw
                    credenziali = DAO.Millewin.DaoTools.GetCredenzialiPerDemat(project_id, concessoSsn, intestatario.CodiceFiscale, IMw);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero credenziali per demat: " + e.Message, e, "");
            }

            return credenziali;
        }

        /// <summary>
        /// Loads NRx credentials for the prescription holder. DaoTools fetches them from the data
        /// manager with its boolean argument set to true, and the extension method converts the
        /// result to the Credentials type, tagged with the credential id and the holder's fiscal
        /// code.
        /// </summary>
        private static Eu.Teltaza.MilleCommons.Beans.Credentials mw_GetCredenzialiPerNRx(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Eu.Teltaza.MilleCommons.Beans.Credentials credenziali = null;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    // If the holder comes back null, the later CodiceFiscale reads throw; the
                    // catch logs this and null is returned.
                    Beans.User titolareDellImpegnativa = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);

                    string project_id = parametri.GetParameter("Progetto").ToUpper();
                    bool concessoSsn = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
                    // The flag and id follow the same rule as in safe_GetCredenzialiPerNRx, so
                    // both paths select the same credential id.
                    string idCredenziali = DAO.Millewin.DaoTools.GetIdCredenzialiPerNRx(project_id, concessoSsn);
                    //chiamata mw
                    Beans.Credenziali ids = DaoTools.GetCredenzialsWithProxyByMillewin(idCredenziali, titolareDellImpegnativa.CodiceFiscale, true, IMw);

                    credenziali = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(ids, idCredenziali, titolareDellImpegnativa.CodiceFiscale);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero credenziali per NRE/NRC: " + e.Message, e, "");
            }
            return credenziali;
        }

        // Questo metodo viene richiamato prima di fare un'interrogazione con NRC/NRE
        // Il metodo recupera il server e la porta (coppia da poter così concatenare NOMESERVER:PORTA) 
        // da usare per collegarsi al Teldemex client
        private static Tuple<string, string> mw_GetNRxServerIp(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            // Null comes back only when an exception occurs inside the try block. Otherwise the
            // port is never empty, and the ip is whatever the configured value or the default
            // helper gives.
            Tuple<string, string> result = null;

            // This is computed outside the try block, so an error reading ConcessoSsn propagates
            // to the caller instead of being logged.
            string tipoNRx = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false" ? "NRC" : "NRE";
            try
            {
                string server_ip = string.Empty;
                string server_port = string.Empty;

                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    // Both are Varie-type options named after the service type; for example,
                    // ConcessoSsn "false" reads OPZIONI\NRC_server_ip and OPZIONI\NRC_server_port.
                    server_ip = IMw.GetOpzione(Beans.TipoOpzione.Varie, @"OPZIONI\" + tipoNRx + "_server_ip");
                    server_port = IMw.GetOpzione(Beans.TipoOpzione.Varie, @"OPZIONI\" + tipoNRx + "_server_port");
                }

                // Default
                if (string.IsNullOrEmpty(server_ip))
                {
                    // Defaults apply even when no data manager exists: an empty or missing ip is
                    // replaced by the server address from GenericUtils.
                    server_ip = GenericUtils.GetMillewinServerIp();
                }
                if (string.IsNullOrEmpty(server_port))
                {
                    // An empty or missing port becomes the fixed string "10083". The two defaults
                    // are independent, so a configured ip can end up paired with the default port.
                    server_port = "10083";
                }

                result = Tuple.Create(server_ip, server_port);
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero dati (TeldemexClient) (1): " + e.Message, e, "");
            }

            return result;
        }

        //Recupera i parametri riguardanti lo scarico dati automatico con teldemex
        private static Tuple<string, string> mw_GetNRxOpzioniPerScaricoAutomatico(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            // The result is null when no data manager is present or a query fails; unlike
            // mw_GetNRxServerIp, this method supplies no defaults.
            Tuple<string, string> result = null;

            string tipoNRx = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false" ? "NRC" : "NRE";
            // Both the service type and the holder are resolved outside the try block, so failures
            // there reach the caller without being logged.
            Beans.User titolareDellImpegnativa = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    // Options are stored per associante, keyed by the holder's fiscal code, under
                    // names such as "NRE_auto" and "NRE_id_eff". Both strings are returned exactly
                    // as the data manager gives them.
                    string isAuto = IMw.GetOpzionePerAssociante(titolareDellImpegnativa.CodiceFiscale, tipoNRx + "_auto");
                    string idEff = IMw.GetOpzionePerAssociante(titolareDellImpegnativa.CodiceFiscale, tipoNRx + "_id_eff");
                    result = Tuple.Create(isAuto, idEff);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero dati (TeldemexClient) (1): " + e.Message, e, "");
            }

            return result;
        }

        private static string mw_GetIdAnagraficoDiProgetto(GateParameters glb_params, string projectId, Beans.IdMwPatient patientId)
        {            
            // An empty string comes back when no data manager is present or the query fails, and
            // the caller passes it on as the patient's project id.
            string idAssExt = string.Empty;            

            try
            {
                // The query combines the caller's project id with the patient's IdEsa.
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    //Estraggo id assistito nel progetto a partire dalla tabella tracciato_di_progetto
                    idAssExt = IMw.GetIdPrivatoMedTrackPaziente(projectId, patientId.IdEsa);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento id anagrafico assistito: " + e.Message, e, "");
            }
            return idAssExt;
        }

        /// <summary>
        /// Reads one extended value for the patient and prescription named in IdAssistitoMw and
        /// IdImpegnativaMw. The result is empty on failure or without a data manager.
        /// </summary>
        private static string mw_GetExtendedImpegnativa(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri, string key)
        {
            string opzione = string.Empty;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");                
                if (IMw != null)
                {
                    var idPaziente = parametri.GetParameter("IdAssistitoMw");
                    var idImpegnativa = parametri.GetParameter("IdImpegnativaMw");

                    // Here key is the bare option name; the "GetExtendedImpegnativa_" prefix
                    // belongs only to the gate and queue lookup.
                    opzione = IMw.GetExtendedImpegnativa(new Beans.IdMwPatient(idPaziente), idImpegnativa, key);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel recupero dati (GetExtendedImpegnativa): " + e.Message, e, "");
            }
            return opzione;
        }

        #endregion

        #region Rilascio credenziali
        /// <summary>
        /// Locks the stored password for one project and owner fiscal code, acting for the data
        /// manager's User. Without a data manager nothing happens, and failures are only logged, so
        /// the caller gets no signal either way.
        /// </summary>
        internal static void mw_LockPassword(GateParameters glb_params, string projectid, string codiceFiscaleIntestatario)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    EncryptedCredentialsWrapper.LockPassword(projectid, codiceFiscaleIntestatario, IMw.User);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (LockPassword) (1): " + e.Message, e, "");
            }        
        }
        /// <summary>
        /// Same shape as mw_LockPassword, but deletes the stored password for the project and
        /// owner.
        /// </summary>
        internal static void mw_DeletePassword(GateParameters glb_params, string projectid, string codiceFiscaleIntestatario)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    EncryptedCredentialsWrapper.DeletePassword(projectid, codiceFiscaleIntestatario, IMw.User);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (DeletePassword) (1): " + e.Message, e, "");
            }
        }
        /// <summary>
        /// Same shape again, deleting only the stored PIN for the project and owner.
        /// </summary>
        internal static void mw_DeletePin(GateParameters glb_params, string projectid, string codiceFiscaleIntestatario)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    EncryptedCredentialsWrapper.DeletePin(projectid, codiceFiscaleIntestatario, IMw.User);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (DeletePin) (1): " + e.Message, e, "");
            }
        }
        #endregion

        #region Salvataggio dati
        /// <summary>
        /// Stores DEMAT credentials: username, password and PIN are copied into a Beans.Credenziali
        /// and handed over with the credential id, the owner's fiscal code and the data manager's
        /// User. Errors are logged only.
        /// </summary>
        internal static void mw_SetCredenzialiDemat(GateParameters glb_params, Eu.Teltaza.MilleCommons.Beans.Credentials credenzialiDemat)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    Beans.Credenziali legacyParser = new Beans.Credenziali() { Username = credenzialiDemat.Username, Password = credenzialiDemat.Password, Pincode = credenzialiDemat.Pincode};
                    // The second argument is true exactly when a PIN is present; a null or empty
                    // Pincode gives false.
                    EncryptedCredentialsWrapper.SetCredenziali(credenzialiDemat.IdCredenziali, !string.IsNullOrEmpty(credenzialiDemat.Pincode), credenzialiDemat.CodiceFiscaleIntestatario, IMw.User, legacyParser);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (SetCredenzialiDemat) (1): " + e.Message, e, "");
            }           
        }

        /// <summary>
        /// Writes one extended value for the prescription identified by IdAssistitoMw and
        /// IdImpegnativaMw, using the same bare key that mw_GetExtendedImpegnativa reads.
        /// </summary>
        internal static void mw_SetExtendedImpegnativa(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri, string key, string value)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    var idPaziente = parametri.GetParameter("IdAssistitoMw");
                    var idImpegnativa = parametri.GetParameter("IdImpegnativaMw");

                    IMw.SetExtendedImpegnativa(new Beans.IdMwPatient(idPaziente), idImpegnativa, key, value);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (SetExtendedImpegnativa) (1): " + e.Message, e, "");
            } 
        }

        /// <summary>
        /// List overload: writes several key/value pairs for the same prescription in a single
        /// data-manager call. Its log message is tagged (2) to set it apart from the single-value
        /// form.
        /// </summary>
        internal static void mw_SetExtendedImpegnativa(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri, List<KeyValuePair<string, string>> listaTipi)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    var idPaziente = parametri.GetParameter("IdAssistitoMw");
                    var idImpegnativa = parametri.GetParameter("IdImpegnativaMw");

                    IMw.SetExtendedImpegnativa(new Beans.IdMwPatient(idPaziente), idImpegnativa, listaTipi);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel salvataggio dati (SetExtendedImpegnativa) (2): " + e.Message, e, "");
            }
        }
        #endregion

        #region Scrittura su Db

        /// <summary>
        /// Asks the data manager to abort the prescription named in the queue parameters. Errors
        /// are logged, and the caller is not told whether the abort took place.
        /// </summary>
        internal static void mw_AbortImpegnativa(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");              
                if (IMw != null)
                {
                    Beans.IdMwPatient idMwPatient = new Beans.IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
                    var idMwImpegnativa = parametri.GetParameter("IdImpegnativaMw");

                    IMw.AbortImpegnativa(idMwPatient, idMwImpegnativa);
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nell'azione ''abort impegnativa'': " + e.Message, e, "");
            }
        }

        /// <summary>
        /// Works out the titolare's id from the patient, logging first that the gate did not pass
        /// one. The data manager's answer is turned into an IdMwUser by GetIdMw. The result is null
        /// on error or without a data manager.
        /// </summary>
        internal static Beans.IdMwUser mw_GetIdTitolareFromIdPaziente(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Beans.IdMwUser idTitolare = null;
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    DEMAT_client.LogInfo("Id titolare NON passato dal gate: lo determino autonomamente");
                    Beans.IdMwPatient idMwPatient = new Beans.IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
                    idTitolare = Beans.IdMwUser.GetIdMw(IMw.GetIdTitolareFromIdPaziente(idMwPatient));
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nel caricamento dati titolare (1): " + e.Message, e, "");
            }
            return idTitolare;
        }
        #endregion
        #endregion
        #region GENERALI PROGETTI GARROVO

        /// <summary>
        /// Records that the current user has taken over a prescription meant for another signer.
        /// The prescription's extended FIRMATARIO value is set to the current user's IdEsa, then
        /// the previous signer from IdFirmatarioPrescrizioneMw is loaded only so the log can name
        /// it.
        /// </summary>
        internal static void mw_RegistroNelDbCambioDelFirmatario(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    // A null current user makes the later IdMw read throw before anything is
                    // written; the catch logs it.
                    Beans.User utenteCorrente = safe_GetUtenteCorrente(glb_params);
                    Beans.IdMwUser idMwFirmatario = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
                    string idMwImpegnativa = parametri.GetParameter("IdImpegnativaMw");
                    Beans.IdMwPatient idMwPaziente = new Beans.IdMwPatient(parametri.GetParameter("IdAssistitoMw"));

                    // Da ora in poi la ricetta la tratto come mia...
                    IMw.SetExtendedImpegnativa(idMwPaziente, idMwImpegnativa, "FIRMATARIO", utenteCorrente.IdMw.IdEsa);
                    
                    // The lookup runs after the write, so the new signer stays stored even when
                    // the previous one cannot be loaded; the null-conditionals then leave blanks
                    // in the log line.
                    Beans.User professionista = safe_GetProfessionistaByIdMw(glb_params, idMwFirmatario);
                    DEMAT_client.LogInfo("Il medico " + utenteCorrente.Nome + " " + utenteCorrente.Cognome + " ha preso in carico una ricetta inizialmente destinata al collega " + professionista?.Nome + " " + professionista?.Cognome + ". Dato che il firmatario è colui che valida e invia la ricetta, cambio il firmatario sia nel tracciato che nel db mw.");
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nella registrazione del cambio del firmatario (1): " + e.Message, e, "");
            }
        }

        /// <summary>
        /// Records the same takeover, but the previous owner's id comes from IdIntestatarioMw. The
        /// value written is still the FIRMATARIO entry, set to the current user's IdEsa.
        /// </summary>
        internal static void mw_RegistroNelDbCambioDellIntestatario(GateParameters glb_params, Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            try
            {
                IMillewin IMw = (IMillewin)glb_params.GetParameter("datamanager");
                if (IMw != null)
                {
                    Beans.User utenteCorrente = safe_GetUtenteCorrente(glb_params);
                    Beans.IdMwUser idMwFirmatario = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdIntestatarioMw"));
                    string idMwImpegnativa = parametri.GetParameter("IdImpegnativaMw");
                    Beans.IdMwPatient idMwPaziente = new Beans.IdMwPatient(parametri.GetParameter("IdAssistitoMw"));

                    // Da ora in poi la ricetta la tratto come mia...
                    IMw.SetExtendedImpegnativa(idMwPaziente, idMwImpegnativa, "FIRMATARIO", utenteCorrente.IdMw.IdEsa);

                    // As in the signer version, the previous owner is looked up after the write
                    // and only for the log line, which tolerates a null result.
                    Beans.User professionista = safe_GetProfessionistaByIdMw(glb_params, idMwFirmatario);
                    DEMAT_client.LogInfo("Il medico " + utenteCorrente.Nome + " " + utenteCorrente.Cognome + " ha preso in carico una ricetta inizialmente destinata al collega " + professionista?.Nome + " " + professionista?.Cognome + ". Dato che il firmatario è colui che valida e invia la ricetta, cambio il firmatario sia nel tracciato che nel db mw.");
                }
            }
            catch (Exception e)
            {
                DEMAT_client.LogError("Eccezione nella registrazione del cambio del firmatario (1): " + e.Message, e, "");
            }
        }
        #endregion
    }
}
