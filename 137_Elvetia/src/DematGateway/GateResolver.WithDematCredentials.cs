/*
 * Supplies the gateway with the patient, professional users, prescription XML, option values,
 * credentials and server address pairs it needs, and writes credential and prescription attribute
 * changes back through the same data source. Most internal Resolve methods look for a ready value
 * first in gateParameters.Parameter, then often in the queue parameter dictionary, and only then
 * call a private Load counterpart. The Load methods read through the IMillewin object stored in
 * gateParameters under COSTANTE_CHIAVE_PARAM_IMILLEWIN. Exceptions raised inside their try blocks
 * are passed to DEMAT_client.RhhmCW6Fi and the method returns null, an empty string or nothing, so
 * a missing IMillewin object usually yields an empty result rather than an exception. Several
 * methods call back into each other, such as LoadCurrentUser through ResolveUserById and
 * ResolvePatient through GetPrescriptionXml, so the same lookup order applies on those inner paths
 * too.
 */
namespace DematGateway
{
    using Elvetia.Millewin.Contract;
    using Elvetia.NORVATEC.DematClient;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using DAO.Millewin;
    using Utility;
    using Eu.Teltaza.MilleCommons.Beans;
    using Eu.Teltaza.MilleCommons.Beans.Beans;

    internal static class GateResolver
    {
        
        /// <summary>
        /// Returns the patient for the current prescription in three stages: a Patient already
        /// placed in gateParameters for the current plan, then one loaded through IMillewin, and
        /// only if both give null a new Patient filled from the prescription XML. When there is no
        /// XML either, the result is a mostly empty Patient that carries only the codice fiscale
        /// taken from the queue parameters. The method does not return null.
        /// </summary>
        internal static Patient ResolvePatient(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Patient pazienteImpegnativa = null;
            // The key joins CHIAVE_PAZIENTE_CORRENTE and the current plan code with an underscore,
            // so a patient stored while one plan code was current is not found after the plan code
            // changes.
            string chiave = (DEMAT_MELSARIX.MELSARIX.CHIAVE_PAZIENTE_CORRENTE + "_" + NORVATEC.ConfigurationManager.NORVATECPlan.CurrentPlanCode);
            
            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                // This is a hard cast, so a value stored under this key that is not a Patient
                // throws InvalidCastException here instead of falling through to the loader.
                pazienteImpegnativa = (Patient)gateParameters.Parameter[chiave];
            }
            else
            {
                // LoadPatientFromMillewin returns null when no IMillewin object is stored, when
                // the stored object's type name matches the configured plan name, or when its
                // calls throw, and each of these cases leads into the XML fallback below.
                pazienteImpegnativa = LoadPatientFromMillewin(gateParameters, queueParameters);
            }
      
            if (pazienteImpegnativa == null)
            {
                pazienteImpegnativa = new Patient();
                try
                {
                    // GetPrescriptionXml catches its own failures and then returns an empty
                    // string, so a bad or missing prescription leads to the else branch that fills
                    // only the codice fiscale.
                    string xmlImpegnativa = GetPrescriptionXml(gateParameters, queueParameters);
                    if (!string.IsNullOrEmpty(xmlImpegnativa))
                    {
                        XDocument docImpegnativa = XDocument.Parse(xmlImpegnativa);
                        
                        if (docImpegnativa != null)
                        {
                            
                            // Descendants searches at any depth, so each field takes the first
                            // element with that name anywhere below assistitoMMG in document
                            // order; a missing element makes FirstOrDefault return null and the ?.
                            // chain leaves the property null instead of throwing.
                            pazienteImpegnativa.CodiceSanitario = docImpegnativa.Descendants("assistitoMMG")?.Descendants("codicesanitario")?.FirstOrDefault()?.Value;
                            
                            pazienteImpegnativa.AssistitoSsn = docImpegnativa.Descendants("assistitoMMG")?.Descendants("idssn")?.FirstOrDefault()?.Value;
                            
                            pazienteImpegnativa.Cognome = docImpegnativa.Descendants("assistitoMMG")?.Descendants("cognome")?.FirstOrDefault()?.Value;
                            
                            pazienteImpegnativa.Nome = docImpegnativa.Descendants("assistitoMMG")?.Descendants("nome")?.FirstOrDefault()?.Value;
                            
                            pazienteImpegnativa.CodiceFiscale = docImpegnativa.Descendants("assistitoMMG")?.Descendants("codicefiscale")?.FirstOrDefault()?.Value;

                            pazienteImpegnativa.Titolo = docImpegnativa.Descendants("assistitoMMG")?.Descendants("titolo")?.FirstOrDefault()?.Value;
                            // Only the exact text "M" gives Sesso.Maschile; any other value,
                            // including lower-case "m" or a missing element, gives
                            // Sesso.Femminile.
                            pazienteImpegnativa.Sesso = (docImpegnativa.Descendants("assistitoMMG")?.Descendants("sesso")?.FirstOrDefault()?.Value == "M") ? Sesso.Maschile : Sesso.Femminile;
                            pazienteImpegnativa.Email = docImpegnativa.Descendants("assistitoMMG")?.Descendants("email")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Cellulare = docImpegnativa.Descendants("assistitoMMG")?.Descendants("cellulare")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Telefono = docImpegnativa.Descendants("assistitoMMG")?.Descendants("telefono")?.FirstOrDefault()?.Value;

                            pazienteImpegnativa.NascitaComune = new Comune();
                            pazienteImpegnativa.NascitaComune.Nome = docImpegnativa.Descendants("assistitoMMG")?.Descendants("nascita")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.NascitaComune.CodiceIstat = docImpegnativa.Descendants("assistitoMMG")?.Descendants("nascita")?.Descendants("istatcomune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.NascitaComune.Provincia = docImpegnativa.Descendants("assistitoMMG")?.Descendants("nascita")?.Descendants("provincia")?.FirstOrDefault()?.Value;
                            
                            // The birth place and date are read below the nascita element so they
                            // do not pick up the comune or data of the residence, domicile or
                            // death sections.
                            string stringaDateNascita = docImpegnativa.Descendants("assistitoMMG")?.Descendants("nascita")?.Descendants("data")?.FirstOrDefault()?.Value;
                            DateTime dataNascita = DateTime.Now;
                            // DateTime.TryParse writes DateTime.MinValue into its out argument
                            // when it fails, so a missing or unparsable date ends up as MinValue
                            // rather than the DateTime.Now set on the line above; the same holds
                            // for the death and card expiry dates.
                            DateTime.TryParse(stringaDateNascita, out dataNascita);
                            pazienteImpegnativa.NascitaData = dataNascita;
                            
                            string stringaDateDecesso = docImpegnativa.Descendants("assistitoMMG")?.Descendants("decesso")?.Descendants("data")?.FirstOrDefault()?.Value;
                            DateTime dataDecesso = DateTime.Now;
                            DateTime.TryParse(stringaDateDecesso, out dataDecesso);
                            pazienteImpegnativa.DecessoData = dataDecesso;

                            pazienteImpegnativa.Residenza = new Indirizzo();
                            // Residence and domicile use the same child names (indirizzo, civico,
                            // cap, comune, istatcomune, regione, provincia) and differ only in the
                            // parent element they are read under.
                            pazienteImpegnativa.Residenza.Via = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("indirizzo")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Residenza.Numero = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("civico")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Residenza.Cap = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("cap")?.FirstOrDefault()?.Value;
                            // These lines write into the Comune object held by the new Indirizzo;
                            // unlike NascitaComune above, no Comune instance is created in this
                            // method.
                            pazienteImpegnativa.Residenza.Comune.Nome = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Residenza.Comune.CodiceIstat = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("istatcomune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Residenza.Comune.CodiceRegione = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("regione")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Residenza.Comune.Provincia = docImpegnativa.Descendants("assistitoMMG")?.Descendants("residenza")?.Descendants("provincia")?.FirstOrDefault()?.Value;
                            // The address-level province is a copy of the municipality's province,
                            // so both hold the same string after this line.
                            pazienteImpegnativa.Residenza.Provincia = pazienteImpegnativa.Residenza.Comune.Provincia;

                            pazienteImpegnativa.Domicilio = new Indirizzo();
                            pazienteImpegnativa.Domicilio.Via = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("indirizzo")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Numero = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("civico")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Cap = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("cap")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Comune.Nome = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("comune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Comune.CodiceIstat = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("istatcomune")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Comune.CodiceRegione = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("regione")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Comune.Provincia = docImpegnativa.Descendants("assistitoMMG")?.Descendants("domicilio")?.Descendants("provincia")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.Domicilio.Provincia = pazienteImpegnativa.Domicilio.Comune.Provincia;
                            
                            // The health card fields are all read below tesserasanitaria; each one
                            // that is missing stays null on its own without affecting the others.
                            pazienteImpegnativa.CodiceTesseraSanitaria = docImpegnativa.Descendants("assistitoMMG")?.Descendants("tesserasanitaria")?.Descendants("codice")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.CodiceNazioneTessera = docImpegnativa.Descendants("assistitoMMG")?.Descendants("tesserasanitaria")?.Descendants("codicenazione")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.IdentificativoIstituzioneTessera = docImpegnativa.Descendants("assistitoMMG")?.Descendants("tesserasanitaria")?.Descendants("idistituzione")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.IdentificativoPersonaleTessera = docImpegnativa.Descendants("assistitoMMG")?.Descendants("tesserasanitaria")?.Descendants("idpersonale")?.FirstOrDefault()?.Value;
                            
                            string stringaDateScadenza = docImpegnativa.Descendants("assistitoMMG")?.Descendants("tesserasanitaria")?.Descendants("scadenza")?.FirstOrDefault()?.Value;
                            DateTime dataScadenza = DateTime.Now;
                            DateTime.TryParse(stringaDateScadenza, out dataScadenza);
                            pazienteImpegnativa.ScadenzaTesseraSantiaria = dataScadenza;

                            pazienteImpegnativa.AslAssistenza = new Asl();
                            // Both ASL records read codiceasl and provasl, one below assistenza
                            // and one below appartenenza, so the parent element alone keeps the
                            // two apart.
                            pazienteImpegnativa.AslAssistenza.Codice = docImpegnativa.Descendants("assistitoMMG")?.Descendants("assistenza")?.Descendants("codiceasl")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.AslAssistenza.Provincia = docImpegnativa.Descendants("assistitoMMG")?.Descendants("assistenza")?.Descendants("provasl")?.FirstOrDefault()?.Value;

                            pazienteImpegnativa.AslAppartenenza = new Asl();
                            pazienteImpegnativa.AslAppartenenza.Codice = docImpegnativa.Descendants("assistitoMMG")?.Descendants("appartenenza")?.Descendants("codiceasl")?.FirstOrDefault()?.Value;
                            pazienteImpegnativa.AslAppartenenza.Provincia = docImpegnativa.Descendants("assistitoMMG")?.Descendants("appartenenza")?.Descendants("provasl")?.FirstOrDefault()?.Value;

                            // The queue parameter is upper-cased before use, and the progetto
                            // match on the next line compares the id attribute case-sensitively
                            // against that upper-cased text: a parameter "abc" becomes "ABC" and
                            // matches only id="ABC".
                            string proiezioneAnagrafica = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
                            string proiezioneAnagraficaImpegnativa = docImpegnativa.Descendants("assistitoMMG")?.Descendants("progetti")?.Descendants("progetto")?.FirstOrDefault(progetto => (string)progetto.Attribute("id") == proiezioneAnagrafica)?.Value;
                            // When no progetto matches, the pair still carries the upper-cased key
                            // with String.Empty as its value, so IdAnagraficoDiProgetto is set in
                            // every parsed case.
                            pazienteImpegnativa.IdAnagraficoDiProgetto = new KeyValuePair<string, string>(proiezioneAnagrafica, proiezioneAnagraficaImpegnativa ?? String.Empty);

                        }
                    }
                    else
                    {
                        // With no prescription XML, the codice fiscale comes from the queue
                        // parameter "RMCG" and every other patient field stays at its default.
                        pazienteImpegnativa.CodiceFiscale = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "RMCG");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }


            return pazienteImpegnativa;

        }
        

        /// <summary>
        /// Returns the current professional for the current plan, taken from gateParameters when
        /// stored under the plan-specific key, otherwise loaded through LoadCurrentUser. The result
        /// is null when nothing is stored and the load fails or finds no IMillewin object.
        /// </summary>
        internal static Beans.User ResolveUser(GateParameters gateParameters)
        {
            Beans.User intestatario = null;
            // As in ResolvePatient, the key ends with the current plan code, so each plan code has
            // its own stored professional.
            string chiave = (DEMAT_MELSARIX.MELSARIX.CHIAVE_PROFESSIONISTA_CORRENTE + "_" + NORVATEC.ConfigurationManager.NORVATECPlan.CurrentPlanCode);

            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                intestatario = (Beans.User)gateParameters.Parameter[chiave];
            }
            else
            {
                intestatario = LoadCurrentUser(gateParameters);
            }
            return intestatario;
        }
        

        /// <summary>
        /// Looks up a professional by IdEsa: for IdEsa "42" the key is "PROFESSIONISTA_42". When
        /// nothing is stored there, LoadUserById asks IMillewin directly; the loaded user is
        /// returned without being put into gateParameters here.
        /// </summary>
        internal static Beans.User ResolveUserById(GateParameters gateParameters, Beans.IdMwUser idProfessionista)
        {
            Beans.User intestatario = null;
            string chiave = "PROFESSIONISTA_" + idProfessionista.IdEsa;

            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                intestatario = (Beans.User)gateParameters.Parameter[chiave];
            }
            else
            {
                intestatario = LoadUserById(gateParameters, idProfessionista);

            }
            return intestatario;
        }
        
        /// <summary>
        /// Uses the same "PROFESSIONISTA_" prefix as ResolveUserById, but followed by the codice
        /// fiscale, so both lookups share one key space and differ only in the suffix text.
        /// </summary>
        internal static Beans.User ResolveUserByCodiceFiscale(GateParameters gateParameters, string cfUser)
        {
            Beans.User intestatario = null;
            string chiave = "PROFESSIONISTA_" + cfUser;

            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                intestatario = (Beans.User)gateParameters.Parameter[chiave];
            }
            else
            {
                // LoadUserByCodiceFiscale first maps the codice fiscale to an IdMwUser and then
                // goes through ResolveUserById, so a user stored under its IdEsa key is still
                // found on that path.
                intestatario = LoadUserByCodiceFiscale(gateParameters, cfUser);

            }
            return intestatario;
        }
        
        /// <summary>
        /// Returns the prescription XML as text, preferring a Base64 value in gateParameters, then
        /// one in the queue parameters, and only then generating it through IMillewin. Any
        /// exception is passed to RhhmCW6Fi and an empty string is returned.
        /// </summary>
        internal static string GetPrescriptionXml(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            string xmlImpegnativa = string.Empty;
            try
            {
                string chiaveImpValida = DEMAT_client.odGQwddMJ.Keys.TTsH9P2Qj9;
                if (gateParameters.Parameter.ContainsKey(chiaveImpValida))
                {
                    // Both stored forms are Base64 text of UTF-8 bytes; a value that is not valid
                    // Base64 makes Convert.FromBase64String throw FormatException, which the catch
                    // below turns into an empty result.
                    xmlImpegnativa = Encoding.UTF8.GetString(Convert.FromBase64String((string)gateParameters.Parameter[chiaveImpValida]));
                }
                else if (queueParameters.ContainsKey(chiaveImpValida))
                {
                    xmlImpegnativa = Encoding.UTF8.GetString(Convert.FromBase64String(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, chiaveImpValida)));
                }
                else
                {
                    // LoadPrescriptionXml has its own try block, so failures on this path also
                    // return an empty string rather than reaching the catch below.
                    xmlImpegnativa = LoadPrescriptionXml(gateParameters, queueParameters);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetImpegnativa: " + ex.Message, ex, "");
            }
            return xmlImpegnativa;
        }
        
        /// <summary>
        /// Returns a single option value, looked up by key in gateParameters, then in the queue
        /// parameters, and otherwise read from IMillewin for the given idImpegnativa. Each of the
        /// three sources can yield an empty string.
        /// </summary>
        internal static string ResolveOptionValue(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters, string idImpegnativa, string input)
        {
            string opzione = string.Empty;
            string chiave = input;
            // The key "UserRROE" is remapped to "PazienteHLFH" for the two dictionary lookups
            // only; every other key is used unchanged.
            chiave = chiave.Equals("UserRROE") ? "PazienteHLFH" : chiave;
            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                opzione = (string)gateParameters.Parameter[chiave];
            }
            else if(queueParameters.ContainsKey(chiave))
            {
                opzione = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, chiave);
            }
            else
            {
                // LoadOptionValue receives the original input, not the remapped key, so for
                // "UserRROE" the dictionaries are searched under "PazienteHLFH" while IMillewin is
                // asked for "UserRROE".
                opzione = LoadOptionValue(gateParameters, idImpegnativa, input);
            }
            return opzione;
        }
        
        /// <summary>
        /// Returns the credentials used for the Demat path, chosen by the upper-cased "JgERJms9n"
        /// queue parameter and the SICURO flag. A Credentials object already in gateParameters
        /// wins; a matching queue entry makes DEMAT_client.Rml60V04i build them for the current
        /// professional's codice fiscale; otherwise LoadCredentialsForDemat reads them through
        /// IMillewin.
        /// </summary>
        internal static Credentials ResolveCredentialsForDemat(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Credentials credenziali = null;
            string CHIAVE_ESATTORIA = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
            // SICURO is true only when the trimmed, lower-cased parameter equals "s": " S " gives
            // true, while "si" or an empty value gives false.
            bool SICURO = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s";
            string idCredenziali = DaoTools.GetIdCredenzialiPerDemat(CHIAVE_ESATTORIA, SICURO);
            // The lookup key is the credentials id from DaoTools plus "_" plus
            // COSTANTE_CHIAVE_CREDENZIALI, so different SICURO values can lead to different ids
            // and therefore different keys.
            string chiaveCredenzialiValida = idCredenziali + "_" + DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_CREDENZIALI;
            if (gateParameters.Parameter.ContainsKey(chiaveCredenzialiValida))
            {
                credenziali = (Credentials)gateParameters.Parameter[chiaveCredenzialiValida];
            }
            else if(queueParameters.ContainsKey(chiaveCredenzialiValida))
            {
                Beans.User intestatario = ResolveUser(gateParameters);
                // ResolveUser can return null, and the credentials then stay null.
                if (intestatario != null)
                {
                    credenziali = DEMAT_client.Rml60V04i(queueParameters, idCredenziali, intestatario.CodiceFiscale);
                }
            }
            else
            {
                credenziali = LoadCredentialsForDemat(gateParameters, queueParameters);
            }

            return credenziali;
        }

        /// <summary>
        /// Follows the same three-source order as ResolveCredentialsForDemat, but takes the id from
        /// DaoTools.GetIdCredenzialiPerNRx and the owner from
        /// DEMAT_client.GetIntestatarioRicettaFromGlbParams instead of ResolveUser.
        /// </summary>
        internal static Credentials ResolveCredentialsForNRx(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Credentials credenziali = null;
            string CHIAVE_ESATTORIA = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
            bool SICURO = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s";
            string idCredenziali = DaoTools.GetIdCredenzialiPerNRx(CHIAVE_ESATTORIA, SICURO);
            string chiaveCredenzialiValida = idCredenziali + "_" + DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_CREDENZIALI;
            if (gateParameters.Parameter.ContainsKey(chiaveCredenzialiValida))
            {
                credenziali = (Credentials)gateParameters.Parameter[chiaveCredenzialiValida];
            }
            else if(queueParameters.ContainsKey(chiaveCredenzialiValida))
            {
                Beans.User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, queueParameters);
                // intestatario is used here without a null check, unlike the Demat variant above,
                // so this line depends on the owner being found.
                credenziali = DEMAT_client.Rml60V04i(queueParameters, idCredenziali, intestatario.CodiceFiscale);
            }
            else
            {
                credenziali = LoadCredentialsForNRx(gateParameters, queueParameters);
            }
            return credenziali;
        }
        
        /// <summary>
        /// Returns a professional user id for the queue row: the value in gateParameters first,
        /// then the same key in the parameters decoded from the row's DataExt, and otherwise the
        /// result of DEMAT_client.zB6lYRBrn for the gate and row.
        /// </summary>
        internal static string ResolveParamsXmlValue(GateParameters gateParameters, Beans.QueueRow queueRow)
        {
            string userIdProfessionistaMillewin = string.Empty;
            // DataExt is decoded into a plain string dictionary on every call, before the
            // gateParameters check, so the decode runs even when the first source already has the
            // value.
            Dictionary<string, string> parameters = queueRow.DataExt.DecodeFromParamsXml();
            string chiaveCampoSlot = Beans.ModCampoSlot.ObjectDefaultValue.KsrXSGb3Y;
            if (gateParameters.Parameter.ContainsKey(chiaveCampoSlot))
            {
                userIdProfessionistaMillewin = (string)gateParameters.Parameter[chiaveCampoSlot];
            }
            else if(parameters.ContainsKey(chiaveCampoSlot))
            {
                userIdProfessionistaMillewin = parameters.GetParameter(chiaveCampoSlot);
            }
            else
            {
                userIdProfessionistaMillewin = DEMAT_client.zB6lYRBrn(gateParameters, queueRow);
            }
            
            return userIdProfessionistaMillewin;
        }
        
        /// <summary>
        /// Returns an IP and port pair whose key names depend on SICURO: with SICURO "s" the keys
        /// are "Millewin_IpServerDemat_POST" and "Millewin_PortaComunicazDemat_POST", otherwise the
        /// same names ending in "_FUNCTION". Item1 is the IP and Item2 the port.
        /// </summary>
        internal static Tuple<string, string> ResolveKeyPairByEnvironment(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Tuple<string, string> svuotamentoNRL = null;
            string tipoDemat = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s" ? "_POST" : "_FUNCTION";
            string CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT = "Millewin_IpServerDemat" + tipoDemat ;
            string CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT = "Millewin_PortaComunicazDemat" + tipoDemat;
            if (gateParameters.Parameter.ContainsKey(CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT))
            {
                string ipServer = (string)gateParameters.Parameter[CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT];
                // Only the presence of the IP key selects the source; the port is then read from
                // that same source on the assumption that both keys were stored together.
                string portaComunicaz = (string)gateParameters.Parameter[CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT];
                svuotamentoNRL = Tuple.Create(ipServer, portaComunicaz);
            }
            else if(queueParameters.ContainsKey(CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT))
            {
                string ipServer = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT);
                string portaComunicaz = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT);
                svuotamentoNRL = Tuple.Create(ipServer, portaComunicaz);
            }
            else
            {
                // LoadKeyPairByEnvironment fills an empty IP or port with defaults, so this path
                // returns a pair even when IMillewin has no such options, unless an exception
                // makes it return null.
                svuotamentoNRL = LoadKeyPairByEnvironment(gateParameters, queueParameters);
            }
            return svuotamentoNRL;
        }
        
        /// <summary>
        /// Uses the same SICURO switch as ResolveKeyPairByEnvironment but with the suffix first:
        /// "_POST_IP_SERVER" and "_POST_PORTA_COMUNICAZIONE", or the "_FUNCTION_" forms. The loader
        /// reads these as options of the prescription owner, and no default is applied.
        /// </summary>
        internal static Tuple<string, string> ResolveKeyPairByMode(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Tuple<string, string> svuotamentoNRL = null;
            string tipoDemat = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s" ? "_POST" : "_FUNCTION";
            string CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT = tipoDemat + "_IP_SERVER";
            string CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT = tipoDemat + "_PORTA_COMUNICAZIONE";
            if (gateParameters.Parameter.ContainsKey(CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT))
            {
                string ipServer = (string)gateParameters.Parameter[CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT];
                string portaComunicaz = (string)gateParameters.Parameter[CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT];
                svuotamentoNRL = Tuple.Create(ipServer, portaComunicaz);
            }
            else if(queueParameters.ContainsKey(CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT))
            {
                string ipServer = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, CHIAVE_CAMPO_SLOT_IP_SERVER_DEMAT);
                string portaComunicaz = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, CHIAVE_CAMPO_SLOT_PORTA_COMUNICAZ_DEMAT);
                svuotamentoNRL = Tuple.Create(ipServer, portaComunicaz);
            }
            else
            {
                svuotamentoNRL = LoadKeyPairByMode(gateParameters, queueParameters);
            }
            return svuotamentoNRL;
        }
        
        /// <summary>
        /// Returns the patient's private identifier for the given attribute key. The lookup in
        /// gateParameters uses the fixed key COSTANTE_CHIAVE_ATTRIBUTO_ANAGRAFICA_MEDTRACK, so
        /// CHIAVE_ATTRIBUTO_ANAGRAFICA and idPatient only matter when the value has to be loaded
        /// through IMillewin.
        /// </summary>
        internal static string ResolvePrivatoMedTrackId(GateParameters gateParameters, string CHIAVE_ATTRIBUTO_ANAGRAFICA, Beans.IdMwPatient idPatient)
        {
            string valoreAttributoAnagrafica = string.Empty;
            string chiave = DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_ATTRIBUTO_ANAGRAFICA_MEDTRACK;
            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                valoreAttributoAnagrafica = (string)gateParameters.Parameter[chiave];
            }
            else
            {
                valoreAttributoAnagrafica = LoadPrivatoMedTrackId(gateParameters, CHIAVE_ATTRIBUTO_ANAGRAFICA, idPatient);
            }
            return valoreAttributoAnagrafica;
        }
        
        /// <summary>
        /// Returns an extended prescription field, stored under
        /// PREFISSO_CHIAVE_CAMPO_SLOT_QUERY_PLANS_SOCIETA plus "_" plus input in either dictionary;
        /// the loader instead passes the bare input to IMillewin together with the prescription and
        /// entity ids from the queue.
        /// </summary>
        internal static string ResolveExtendedImpegnativa(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters, string input)
        {
            string campoSocieta = string.Empty;
            string chiave = (DEMAT_MELSARIX.MELSARIX.PREFISSO_CHIAVE_CAMPO_SLOT_QUERY_PLANS_SOCIETA + "_" + input);
            if (gateParameters.Parameter.ContainsKey(chiave))
            {
                campoSocieta = (string)gateParameters.Parameter[chiave];
            }
            else if (queueParameters.ContainsKey(chiave))
            {
                campoSocieta = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, chiave);
            }
            else
            {
                campoSocieta = LoadExtendedImpegnativa(gateParameters, queueParameters, input);
            }
            return campoSocieta;
        }
      
        /// <summary>
        /// Builds the patient from the IMillewin data for the prescription header id in the queue,
        /// attaching one external identifier keyed by the upper-cased "JgERJms9n" parameter.
        /// Returns null when no IMillewin object is stored, when its type name matches the
        /// configured plan name, or when any call throws.
        /// </summary>
        private static Patient LoadPatientFromMillewin(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Patient pazienteImpegnativa = null;
            
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                // An IMillewin object whose full type name equals PlanServeAggiungiSceltaNelPiano
                // is skipped, leaving the result null so ResolvePatient falls back to the
                // prescription XML.
                if (iMillPatientWrapper != null && !iMillPatientWrapper.GetType().FullName.Equals(DEMAT_MELSARIX.MELSARIX.ConfigurationManager.NORVATECPlan.PlanServeAggiungiSceltaNelPiano))
                {
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
                    // The patient id is built from the PROGQTESTATA queue option, and its IdEsa
                    // part is what IMillewin is asked for.
                    Beans.IdMwPatient idMwPatient = new Beans.IdMwPatient(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA));
                    Beans.Paziente pazienteMillewin = iMillPatientWrapper.GetPaziente(idMwPatient.IdEsa);
                    string valoreAttributoAnagrafica;
                    // When the patient already has external identifiers, the value for idempEnte
                    // is read from them; only when the list is null or empty does the code fall
                    // back to ResolvePrivatoMedTrackId, which checks gateParameters first.
                    if (pazienteMillewin.IdentificativoEsterno?.Count > 0)
                        valoreAttributoAnagrafica = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.GetParameter(pazienteMillewin.IdentificativoEsterno, idempEnte);
                    else
                        valoreAttributoAnagrafica = ResolvePrivatoMedTrackId(gateParameters, idempEnte, idMwPatient);
                    KeyValuePair<string, string> identificativoEsternoValido = new KeyValuePair<string, string>(idempEnte, valoreAttributoAnagrafica);
                    // The chosen pair is handed to GetPazienteDemat together with the Millewin
                    // patient; the pair's value may be empty if neither source had an identifier.
                    pazienteImpegnativa = Beans.PazienteExtensionMethods.GetPazienteDemat(pazienteMillewin, identificativoEsternoValido);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetPatient: " + ex.Message, ex, "");
            }

            return pazienteImpegnativa;
        }
        
        /// <summary>
        /// Loads the current professional by taking the IdMw of the IMillewin object's User and
        /// resolving it through ResolveUserById, so a user stored under "PROFESSIONISTA_" plus that
        /// IdEsa is returned without another IMillewin query.
        /// </summary>
        private static Beans.User LoadCurrentUser(GateParameters gateParameters)
        {
            Beans.User intestatario = null;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    Beans.IdMwUser idMwUser = iMillPatientWrapper.User.IdMw;
                    intestatario = ResolveUserById(gateParameters, idMwUser);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetIntestatarioImpegnativaWrapper: " + ex.Message, ex, "");
            }
            return intestatario;
        }
        
        /// <summary>
        /// Asks IMillewin for the professional with the given id; this is the last step reached by
        /// ResolveUser, ResolveUserById and ResolveUserByCodiceFiscale when no stored value exists.
        /// </summary>
        private static Beans.User LoadUserById(GateParameters gateParameters, Beans.IdMwUser idProfessionista)
        {
            Beans.User intestatario = null;
            try
            {
                IMillewin millewin = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (millewin != null)
                {
                    intestatario = millewin.GetProfessionista(idProfessionista);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetIntestatarioImpegnativaWrapper: " + ex.Message, ex, "");
            }
            return intestatario;
        }

        /// <summary>
        /// Maps the codice fiscale to an IdMwUser through IMillewin and resolves that id; when
        /// IMillewin finds no id the method returns null without calling ResolveUserById.
        /// </summary>
        private static Beans.User LoadUserByCodiceFiscale(GateParameters gateParameters, string cfUser)
        {
            Beans.User intestatario = null;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    Beans.IdMwUser idMwUser = iMillPatientWrapper.GetIdMwProfessionistaByCodiceFiscale(cfUser);
                    if (idMwUser != null)
                    {
                        intestatario = ResolveUserById(gateParameters, idMwUser);
                    }
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetIntestatarioImpegnativaWrapper: " + ex.Message, ex, "");
            }
            return intestatario;
        }
       
        /// <summary>
        /// Generates the prescription XML through IMillewin from three queue options: the header id
        /// PROGQTESTATA, the entity IDEMPENTE and the IdEsa of the user in IDMWUSER.
        /// </summary>
        private static string LoadPrescriptionXml(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            string xmlImpegnativa = string.Empty;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string progqtestata = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA);
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDEMPENTE);
                    // IdMwUser.GetIdMw turns the IDMWUSER option text into an id object; if it
                    // yields null, reading IdEsa throws and the catch leaves the result empty.
                    Beans.IdMwUser idMwUser = Beans.IdMwUser.GetIdMw(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDMWUSER));
                    xmlImpegnativa = iMillPatientWrapper.GeneraPublImpegnativaStringLight(progqtestata, idempEnte, idMwUser.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetImpegnativa: " + ex.Message, ex, "");
            }
            return xmlImpegnativa;
        }
        
        /// <summary>
        /// Reads one option for idImpegnativa through IMillewin.GetOpzionePerAssociante; returns an
        /// empty string when no IMillewin object is stored or the call throws.
        /// </summary>
        private static string LoadOptionValue(GateParameters gateParameters, string idImpegnativa, string input)
        {
            string opzione = string.Empty;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    opzione = iMillPatientWrapper.GetOpzionePerAssociante(idImpegnativa, input);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetOpzioneMillewin: " + ex.Message, ex, "");
            }
            return opzione;

        }

        /// <summary>
        /// Loads Demat credentials through IMillewin. The owner whose codice fiscale selects the
        /// credentials is the current professional for six fixed CHIAVE_ESATTORIA values and
        /// otherwise the result of DaoTools.GetIntestatarioCorrente, which also receives the
        /// assisted user and credentials id.
        /// </summary>
        private static Credentials LoadCredentialsForDemat(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Credentials credenziali = null;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string CHIAVE_ESATTORIA = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
                    bool SICURO = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s";
                    Beans.User professionista = ResolveUser(gateParameters);
                    Beans.User assistito = DEMAT_client.QupIwaE3F(gateParameters, queueParameters);
                    Beans.User intestatario;
                    // The comparison uses the upper-cased parameter and exact Equals, so
                    // "nsis01_lomb" in the queue still matches "NSIS01_LOMB"; values outside this
                    // list take the DaoTools path.
                    if (CHIAVE_ESATTORIA.Equals("POLIAMBULANZA")
                       || CHIAVE_ESATTORIA.Equals("NSIS05_LOMB")
                       || CHIAVE_ESATTORIA.Equals("SISRAT_MEDICO")
                       || CHIAVE_ESATTORIA.Equals("NSIS07_VENETO")
                       || CHIAVE_ESATTORIA.Equals("MONITORAPREPCHIAPP")
                       || CHIAVE_ESATTORIA.Equals("NSIS01_LOMB")
                       )
                    {
                        intestatario = professionista;
                    }
                    else
                    {
                        string idCredenziali = DaoTools.GetIdCredenzialiPerDemat(CHIAVE_ESATTORIA, SICURO);
                        // The call passes the Nre owner type, both candidate users, the
                        // credentials id and the IMillewin object, with false and an empty string
                        // as the last two arguments.
                        intestatario = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.Nre, professionista, assistito, idCredenziali, iMillPatientWrapper, false, "");
                    }
                    // If the chosen owner is null, reading CodiceFiscale throws and the catch
                    // below returns null credentials.
                    credenziali = DaoTools.GetCredenzialiPerDemat(CHIAVE_ESATTORIA, SICURO, intestatario.CodiceFiscale, iMillPatientWrapper);

                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetCredenzialiPerNRE: " + ex.Message, ex, "");
            }
            return credenziali;

        }
        
        /// <summary>
        /// Loads NRx credentials for the owner from GetIntestatarioRicettaFromGlbParams: DaoTools
        /// reads the raw credentials with proxy settings for that id and codice fiscale, and
        /// GetCredenzialiDemat converts them into the Credentials type returned here.
        /// </summary>
        private static Credentials LoadCredentialsForNRx(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Credentials credenziali = null;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    Beans.User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, queueParameters);
                    string CHIAVE_ESATTORIA = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "JgERJms9n").ToUpper();
                    bool SICURO = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s";
                    string idCredenziali = DAO.Millewin.DaoTools.GetIdCredenzialiPerNRx(CHIAVE_ESATTORIA, SICURO);
                    // The id and codice fiscale are passed both to the DaoTools read and to the
                    // conversion, so the returned Credentials carry the same id and owner that
                    // were used to fetch them.
                    credenziali = Beans.CredenzialiExtensionMethods.GetCredenzialiDemat(DAO.Millewin.DaoTools.GetCredenzialsWithProxyByMillewin(idCredenziali, intestatario.CodiceFiscale, true, iMillPatientWrapper), idCredenziali, intestatario.CodiceFiscale);

                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetCredenzialiPerEccolo: " + ex.Message, ex, "");
            }
            return credenziali;

        }
        
        /// <summary>
        /// Reads the Demat server IP and port from the structure-location options of IMillewin,
        /// using the same "_POST"/"_FUNCTION" names as ResolveKeyPairByEnvironment, and fills each
        /// empty value with a default.
        /// </summary>
        private static Tuple<string, string> LoadKeyPairByEnvironment(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {   
            Tuple<string, string> svuotamentoNRL = null;
            // tipoDemat is computed before the try block, so a failure while reading SICURO
            // reaches the caller instead of RhhmCW6Fi.
            string tipoDemat = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s" ? "_POST" : "_FUNCTION";
            try
            {
                string ipServerGlb = string.Empty;
                string portaComunicazGlb = string.Empty; 
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    ipServerGlb = iMillPatientWrapper.GetOpzione(Beans.TipoOpzione.localizzazione_struttura, ("Millewin_IpServerDemat" + tipoDemat));
                    portaComunicazGlb = iMillPatientWrapper.GetOpzione(Beans.TipoOpzione.localizzazione_struttura, ("Millewin_PortaComunicazDemat" + tipoDemat));
                }
                // The two defaults are applied independently: with no IMillewin object both values
                // are empty, so the pair becomes GenericUtils.GetMillewinServerIp() and
                // DaoTools.PortaComunicazioneDemat; with only the IP option set, just the port is
                // defaulted.
                if (string.IsNullOrEmpty(ipServerGlb))
                {
                    ipServerGlb = Utility.GenericUtils.GetMillewinServerIp();
                }
                if (string.IsNullOrEmpty(portaComunicazGlb))
                {
                    portaComunicazGlb = DaoTools.PortaComunicazioneDemat;
                }
                svuotamentoNRL = Tuple.Create(ipServerGlb, portaComunicazGlb);

            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetOpzioniGlbSvuotamentoNRL: " + ex.Message, ex, "");
            }
            return svuotamentoNRL;
        }
        
        /// <summary>
        /// Reads the IP and port as options of the prescription owner, keyed by the owner's codice
        /// fiscale, for example "_POST_IP_SERVER" when SICURO is "s". Unlike the environment
        /// variant it applies no default, so empty options give an empty pair and a missing
        /// IMillewin object gives null.
        /// </summary>
        private static Tuple<string, string> LoadKeyPairByMode(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Tuple<string, string> svuotamentoNRL = null;
            string tipoDemat = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, "SICURO").Trim().ToLower() == "s" ? "_POST" : "_FUNCTION";
            // The owner is fetched before the try block, so an exception thrown while getting it
            // reaches the caller rather than being passed to RhhmCW6Fi.
            Beans.User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, queueParameters);
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string ipServer = iMillPatientWrapper.GetOpzionePerAssociante(intestatario.CodiceFiscale, (tipoDemat + "_IP_SERVER"));
                    string portaComunicaz = iMillPatientWrapper.GetOpzionePerAssociante(intestatario.CodiceFiscale, (tipoDemat + "_PORTA_COMUNICAZIONE"));
                    svuotamentoNRL = Tuple.Create(ipServer, portaComunicaz);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetOpzioniSvuotamentoNRL: " + ex.Message, ex, "");
            }
            return svuotamentoNRL;
        }
        
        /// <summary>
        /// Reads the patient's private identifier for the given attribute key and the patient's
        /// IdEsa through IMillewin; returns an empty string when no IMillewin object is stored or
        /// the call throws.
        /// </summary>
        private static string LoadPrivatoMedTrackId(GateParameters gateParameters, string CHIAVE_ATTRIBUTO_ANAGRAFICA, Beans.IdMwPatient idPatient)
        {
            string valoreAttributoAnagrafica = string.Empty;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    valoreAttributoAnagrafica = iMillPatientWrapper.GetIdPrivatoMedTrackPaziente(CHIAVE_ATTRIBUTO_ANAGRAFICA, idPatient.IdEsa);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetAttributoAnagraficaPrivato: " + ex.Message, ex, "");
            }
            return valoreAttributoAnagrafica;
        }
        
        /// <summary>
        /// Reads an extended prescription field through IMillewin, using the PROGQTESTATA queue
        /// option as the patient id and IDEMPENTE as the entity, with input as the field name.
        /// </summary>
        private static string LoadExtendedImpegnativa(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters, string input)
        {
            string campoSocieta = string.Empty;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string progqtestata = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA);
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDEMPENTE);
                    campoSocieta = iMillPatientWrapper.GetExtendedImpegnativa(new Beans.IdMwPatient(progqtestata), idempEnte, input);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetOpzioniSvuotamentoNRL: " + ex.Message, ex, "");
            }
            return campoSocieta;

        }
        /// <summary>
        /// Passes the credentials key, the user name and the IMillewin object's User to
        /// EncryptedCredentialsWrapper.LockPassword; nothing happens when no IMillewin object is
        /// stored, and exceptions go to RhhmCW6Fi without reaching the caller.
        /// </summary>
        internal static void LockStoredPassword(GateParameters gateParameters, string CHIAVE_CREDENZIALI_SIASVE, string user)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    DAO.Millewin.EncryptedCredentialsWrapper.LockPassword(CHIAVE_CREDENZIALI_SIASVE, user, iMillPatientWrapper.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi LockPassword: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Same shape as LockStoredPassword but calls DeletePassword, so the stored password for
        /// this key and user is removed through the IMillewin object's User.
        /// </summary>
        internal static void DeleteStoredPassword(GateParameters gateParameters, string CHIAVE_CREDENZIALI_SIASVE, string user)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    DAO.Millewin.EncryptedCredentialsWrapper.DeletePassword(CHIAVE_CREDENZIALI_SIASVE, user, iMillPatientWrapper.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi DeletePassword: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Same shape as DeleteStoredPassword but removes only the stored PIN through
        /// EncryptedCredentialsWrapper.DeletePin.
        /// </summary>
        internal static void DeleteStoredPin(GateParameters gateParameters, string CHIAVE_CREDENZIALI_SIASVE, string user)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    DAO.Millewin.EncryptedCredentialsWrapper.DeletePin(CHIAVE_CREDENZIALI_SIASVE, user, iMillPatientWrapper.User);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi DeletePin: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Stores the given credentials under their IdCredenziali and owner codice fiscale for the
        /// IMillewin object's User, copying username, password and PIN into a new
        /// Beans.Credenziali. Exceptions, including a null credentialsSiasve, go to RhhmCW6Fi and
        /// are not rethrown.
        /// </summary>
        internal static void SaveCredentials(GateParameters gateParameters, Credentials credentialsSiasve)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    // The second argument is true only when Pincode is non-empty, so credentials
                    // saved with a null or empty PIN are flagged as having none.
                    DAO.Millewin.EncryptedCredentialsWrapper.SetCredenziali(credentialsSiasve.IdCredenziali, !string.IsNullOrEmpty(credentialsSiasve.Pincode), credentialsSiasve.CodiceFiscaleIntestatario, iMillPatientWrapper.User, new Beans.Credenziali() { Username = credentialsSiasve.Username, Password = credentialsSiasve.Password, Pincode = credentialsSiasve.Pincode });
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi SetCredenziali: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Writes one extended prescription attribute through IMillewin, identifying the
        /// prescription by the PROGQTESTATA and IDEMPENTE queue options; ResolveExtendedImpegnativa
        /// and LoadExtendedImpegnativa read with the same two options.
        /// </summary>
        internal static void SetExtendedImpegnativaFromQueue(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters, string keyAttributo, string valoreAttributo)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string progqtestata = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA);
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDEMPENTE);
                    iMillPatientWrapper.SetExtendedImpegnativa(new Beans.IdMwPatient(progqtestata), idempEnte, keyAttributo, valoreAttributo);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi SetExtendedImpegnativa: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Same target as SetExtendedImpegnativaFromQueue, but passes a whole list of key and value
        /// pairs to IMillewin in one call instead of a single attribute.
        /// </summary>
        internal static void SetExtendedImpegnativaFromPairs(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters, List<KeyValuePair<string, string>> parameters)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    string progqtestata = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA);
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDEMPENTE);
                    iMillPatientWrapper.SetExtendedImpegnativa(new Beans.IdMwPatient(progqtestata), idempEnte, parameters);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi SetExtendedImpegnativa KeyValues: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Aborts the prescription through IMillewin, using PROGQTESTATA as the patient id and the
        /// IDLOTTO queue option as the batch id; no IMillewin object or a failing call leaves it
        /// unchanged without an exception reaching the caller.
        /// </summary>
        internal static void AbortImpegnativaFromQueue(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    Beans.IdMwPatient idMwPaziente = new Beans.IdMwPatient(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA));
                    string idMwLotto = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDLOTTO);
                    iMillPatientWrapper.AbortImpegnativa(idMwPaziente, idMwLotto);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi AbortImpegnativa: " + ex.Message, ex, "");
            }
        }
        /// <summary>
        /// Returns the id of the prescription owner held by IMillewin for the PROGQTESTATA patient
        /// id, or null when no IMillewin object is stored or a call throws.
        /// </summary>
        internal static Beans.IdMwUser FetchIdTitolareFromPatient(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            Beans.IdMwUser idTitolare = null;
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if (iMillPatientWrapper != null)
                {
                    DEMAT_client.x5ludNcib("NORVATEC_CLIENT intestatario ", null);
                    Beans.IdMwPatient idMwPaziente = new Beans.IdMwPatient(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA));
                    // IMillewin returns the owner id in a form that IdMwUser.GetIdMw converts into
                    // the IdMwUser type returned here.
                    idTitolare = Beans.IdMwUser.GetIdMw(iMillPatientWrapper.GetIdTitolareFromIdPaziente(idMwPaziente));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi GetIdintestatarioProgTestataProtocollo: " + ex.Message, ex, "");
            }
            return idTitolare;

        }
        /// <summary>
        /// Writes the current professional's IdEsa into the prescription's extended attribute
        /// COSTANTE_KEY_ATTRIBUTO_GE, then resolves the user named in the IDMWUSER queue option
        /// only to put both names into a message for x5ludNcib.
        /// </summary>
        internal static void SyncExtendedImpegnativaOwner(GateParameters gateParameters, Dictionary<string, Beans.Commons.QueueParameter> queueParameters)
        {
            try
            {
                IMillewin iMillPatientWrapper = (IMillewin)gateParameters.GetParameter(DEMAT_MELSARIX.MELSARIX.COSTANTE_CHIAVE_PARAM_IMILLEWIN);
                if(iMillPatientWrapper != null)
                {
                    Beans.User intestatario = ResolveUser(gateParameters);
                    Beans.IdMwUser idMwIntestatario = Beans.IdMwUser.GetIdMw(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDMWUSER));
                    string idempEnte = Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_IDEMPENTE);
                    Beans.IdMwPatient idMwPaziente = new Beans.IdMwPatient(Beans.Commons.QueueParameterExtensionMethods.GetParameter(queueParameters, DEMAT_MELSARIX.MELSARIX.COSTANTE_CAMPO_OPZIONE_PROGQTESTATA));
                    // ResolveUser can return null; reading IdMw then throws, the catch passes the
                    // exception to RhhmCW6Fi and no attribute is written.
                    iMillPatientWrapper.SetExtendedImpegnativa(idMwPaziente, idempEnte, DEMAT_MELSARIX.MELSARIX.COSTANTE_KEY_ATTRIBUTO_GE, intestatario.IdMw.IdEsa);
                    // This lookup runs after the write, so a failure here or in the message below
                    // leaves the attribute already set; medico is read with ?. and may be null.
                    Beans.User medico = ResolveUserById(gateParameters, idMwIntestatario);
                    DEMAT_client.x5ludNcib($"NORVATEC_CLIENT intestatario impegnativa {intestatario.Nome} {intestatario.Cognome} intestatario attributo {medico?.Nome} {medico?.Cognome} ", null);
                    
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.RhhmCW6Fi("NORVATEC_Client_Attributi setTitolareImpegnativa: " + ex.Message, ex, "");
            }
        }

    }
}
