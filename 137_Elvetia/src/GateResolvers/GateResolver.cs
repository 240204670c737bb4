/*
 * Resolves the data a queue request needs, such as the patient, users, credentials, options,
 * server endpoint and extended referral values, from three sources tried in a fixed order. A value
 * already stored in o.Parameter under a known key wins. Next comes the queue parameter dictionary
 * x, and last the IMillewin object stored in o under "MILLEWIN". Each public resolver has a
 * private "FromMillewin" fallback. The fallbacks hand exceptions to DEMAT_client.dXI8D533N and
 * return null or an empty string, so callers must handle that default. The write methods at the
 * end use the same IMillewin object and swallow failures in the same way.
 */
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.DematClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Utility;
using Asl = Eu.Teltaza.MilleCommons.Beans.Asl;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;
using Credentials = Eu.Teltaza.MilleCommons.Beans.Credentials;
using Indirizzo = Eu.Teltaza.MilleCommons.Beans.Indirizzo;
using Patient = Eu.Teltaza.MilleCommons.Beans.Patient;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;
using User = Beans.User;

namespace GateResolvers
{
    internal static class GateResolver
    {
        #region Paziente
        /// <summary>
        /// Builds the patient in up to two stages. First it takes a value stored under
        /// "_GetPazienteDemat_" in o.Parameter or asks IMillewin through GetPatientFromMillewin.
        /// Only if that yields null does it parse the patient XML from DecodeXmlPayload into a new
        /// Patient. The result is never null: at worst it is an empty Patient with just
        /// CodiceFiscale set.
        /// </summary>
        internal static Patient LoadPatient(Utility.GateParameters o, Dictionary<String, QueueParameter> x)
		{
            Patient z = null;

            // The stored object is cast straight to Patient, so a value of another type under this
            // key throws InvalidCastException to the caller.
            string key_temp = "_GetPazienteDemat_";
            if (o.Parameter.ContainsKey(key_temp))
            {
                z = (Patient)o.Parameter[key_temp];
            }
            else
            {
                z = GetPatientFromMillewin(o, x);
            }

            // A null here also covers a failed IMillewin lookup, because GetPatientFromMillewin
            // swallows its exceptions and returns null.
            if (z == null)
            {
                z = new Patient();

                try
                {
                    // DecodeXmlPayload itself returns an empty string on bad base64 or any other
                    // error, which sends control to the CodiceFiscale-only branch below.
                    string millewinXmlpaziente = DecodeXmlPayload(o, x);

                    if (!string.IsNullOrEmpty(millewinXmlpaziente))
                    {

                        var xmldoc = XDocument.Parse(millewinXmlpaziente);

                        if (xmldoc != null)
                        {
                            // The request origin, uppercased, is the key used below to pick this
                            // project's AnagraficoDiProgetto entry and to label
                            // IdAnagraficoDiProgetto.
                            string utenteProgettoKey = x.GetParameter("OriginRequest").ToUpper();

                            var PazienteMillewin = xmldoc.Descendants("Paziente");

                            if (PazienteMillewin != null)
                            {
                                // Every field takes the first matching descendant anywhere under
                                // the Paziente elements. A missing element leaves the string
                                // property null instead of throwing, through the ?. chain.
                                z.CodiceSanitario = PazienteMillewin?.Descendants("CodiceSanitario")?.FirstOrDefault()?.Value;
                                z.AssistitoSsn = PazienteMillewin?.Descendants("Assistito")?.Descendants("AssistitoSsn")?.FirstOrDefault()?.Value;
                                z.Cognome = PazienteMillewin?.Descendants("Assistito")?.Descendants("Cognome")?.FirstOrDefault()?.Value;
                                z.Nome = PazienteMillewin?.Descendants("Assistito")?.Descendants("Nome")?.FirstOrDefault()?.Value;
                                z.CodiceFiscale = PazienteMillewin?.Descendants("Assistito")?.Descendants("CodiceFiscale")?.FirstOrDefault()?.Value;
                                z.Titolo = PazienteMillewin?.Descendants("Assistito")?.Descendants("Titolo")?.FirstOrDefault()?.Value;
                                // Any value other than exactly "M" maps to Sesso.F, including a
                                // missing element, "m" or an empty value.
                                z.Sesso = PazienteMillewin?.Descendants("Assistito")?.Descendants("Sesso")?.FirstOrDefault()?.Value == "M" ? Sesso.M : Sesso.F;
                                z.Email = PazienteMillewin?.Descendants("Assistito")?.Descendants("Email")?.FirstOrDefault()?.Value;
                                z.Cellulare = PazienteMillewin?.Descendants("Assistito")?.Descendants("Cellulare")?.FirstOrDefault()?.Value;
                                z.Telefono = PazienteMillewin?.Descendants("Assistito")?.Descendants("Telefono")?.FirstOrDefault()?.Value;

                                z.NascitaComune = new Comune();
                                z.NascitaComune.Nome = PazienteMillewin?.Descendants("Assistito")?.Descendants("NascitaComune")?.Descendants("Nome")?.FirstOrDefault()?.Value;
                                z.NascitaComune.CodiceIstat = PazienteMillewin?.Descendants("Assistito")?.Descendants("NascitaComune")?.Descendants("CodiceIstat")?.FirstOrDefault()?.Value;
                                z.NascitaComune.Provincia = PazienteMillewin?.Descendants("Assistito")?.Descendants("NascitaComune")?.Descendants("Provincia")?.FirstOrDefault()?.Value;
                                // TryParse uses the current culture. A missing or unparseable date
                                // leaves dd at DateTime.MinValue, which is then stored as the
                                // birth date.
                                DateTime.TryParse(PazienteMillewin?.Descendants("Assistito")?.Descendants("NascitaData")?.FirstOrDefault()?.Value, out DateTime dd);
                                z.NascitaData = dd;
                                DateTime.TryParse(PazienteMillewin?.Descendants("Assistito")?.Descendants("DecessoData")?.FirstOrDefault()?.Value, out DateTime ddd);
                                z.DecessoData = ddd;

                                z.Residenza = new Indirizzo();
                                z.Residenza.Via = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Via")?.FirstOrDefault()?.Value;
                                z.Residenza.Numero = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Numero")?.FirstOrDefault()?.Value;
                                z.Residenza.Cap = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Cap")?.FirstOrDefault()?.Value;
                                z.Residenza.Comune.Nome = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Residenza.Comune.CodiceIstat = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Residenza.Comune.CodiceRegione = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Residenza.Comune.Provincia = PazienteMillewin?.Descendants("Assistito")?.Descendants("Residenza")?.Descendants("Provincia")?.FirstOrDefault()?.Value;
                                // The address-level Provincia is copied from the Comune just
                                // filled in, so both hold the same value.
                                z.Residenza.Provincia = z.Residenza.Comune.Provincia;

                                z.Domicilio = new Indirizzo();
                                z.Domicilio.Via = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Via")?.FirstOrDefault()?.Value;
                                z.Domicilio.Numero = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Numero")?.FirstOrDefault()?.Value;
                                z.Domicilio.Cap = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Cap")?.FirstOrDefault()?.Value;
                                z.Domicilio.Comune.Nome = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Domicilio.Comune.CodiceIstat = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Domicilio.Comune.CodiceRegione = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Comune")?.FirstOrDefault()?.Value;
                                z.Domicilio.Comune.Provincia = PazienteMillewin?.Descendants("Assistito")?.Descendants("Domicilio")?.Descendants("Provincia")?.FirstOrDefault()?.Value;
                                // Same copy of Provincia from Comune as for Residenza above.
                                z.Domicilio.Provincia = z.Domicilio.Comune.Provincia;

                                z.CodiceTesseraSanitaria = PazienteMillewin?.Descendants("Assistito")?.Descendants("CodiceTesseraSanitaria")?.FirstOrDefault()?.Value;
                                z.CodiceNazioneTessera = PazienteMillewin?.Descendants("Assistito")?.Descendants("CodiceNazioneTessera")?.FirstOrDefault()?.Value;
                                z.IdentificativoIstituzioneTessera = PazienteMillewin?.Descendants("Assistito")?.Descendants("IdentificativoIstituzioneTessera")?.FirstOrDefault()?.Value;
                                z.IdentificativoPersonaleTessera = PazienteMillewin?.Descendants("Assistito")?.Descendants("IdentificativoPersonaleTessera")?.FirstOrDefault()?.Value;
                                // As with the birth and death dates, a failed parse stores
                                // DateTime.MinValue.
                                DateTime.TryParse(PazienteMillewin?.Descendants("Assistito")?.Descendants("ScadenzaTesseraSantiaria")?.FirstOrDefault()?.Value, out DateTime dt);
                                z.ScadenzaTesseraSantiaria = dt;

                                z.AslAssistenza = new Asl();
                                z.AslAssistenza.Codice = PazienteMillewin?.Descendants("Assistito")?.Descendants("AslAssistenza")?.Descendants("Codice")?.FirstOrDefault()?.Value;
                                z.AslAssistenza.Provincia = PazienteMillewin?.Descendants("Assistito")?.Descendants("AslAssistenza")?.Descendants("Provincia")?.FirstOrDefault()?.Value;
                                z.AslAppartenenza = new Asl();
                                z.AslAppartenenza.Codice = PazienteMillewin?.Descendants("Assistito")?.Descendants("AslAppartenenza")?.Descendants("Codice")?.FirstOrDefault()?.Value;
                                z.AslAppartenenza.Provincia = PazienteMillewin?.Descendants("Assistito")?.Descendants("AslAppartenenza")?.Descendants("Provincia")?.FirstOrDefault()?.Value;

                                // Matches the Chiave attribute to the uppercased origin exactly,
                                // case-sensitively. Example: OriginRequest "diabete" becomes key
                                // "DIABETE", and <AnagraficoDiProgetto
                                // Chiave="DIABETE">123</AnagraficoDiProgetto> yields "123". An
                                // entry with Chiave="Diabete" would not match.
                                string utenteProgettoValue = (PazienteMillewin?.Descendants("Assistito")?.Descendants("AnagraficiDiProgetto")?.Descendants("AnagraficoDiProgetto")?.Where((e) => (string)e.Attribute("Chiave") == utenteProgettoKey))?.FirstOrDefault()?.Value;

                                // When no entry matches, the pair still carries the key, paired
                                // with an empty string rather than null.
                                z.IdAnagraficoDiProgetto = new KeyValuePair<string, string>(utenteProgettoKey, utenteProgettoValue ?? string.Empty);


                            }

                        }
                    }
                    else
                    {
                        // With no XML available, the fiscal code from the queue is the only
                        // patient data set, and every other property keeps its default.
                        z.CodiceFiscale = x.GetParameter("CODICE_FISCALE");
                    }
                }
                catch (Exception)
                {
                    // The rethrow keeps the original stack trace, so an XmlException from
                    // XDocument.Parse on malformed XML reaches the caller. This differs from the
                    // fallback helpers, which swallow errors.
                    throw;
                }
			}




			return z;
		}
		#endregion

		#region User
		/// <summary>
		/// Returns the user stored under "GetIntestatario_Spallazione". Otherwise it resolves the
		/// IMillewin session user, which goes through GetUserByIdMw and so can also be satisfied by
		/// a stored "GetProfessionista_" entry.
		/// </summary>
		internal static User GetCurrentUser(Utility.GateParameters o)
		{
			User z = null;

			string str_key = "GetIntestatario_Spallazione";
			if (o.Parameter.ContainsKey(str_key))
			{
				z = (User)o.Parameter[str_key];
			}
			else
			{
				// Null when no IMillewin object is stored or when the lookup fails.
				z = GetCurrentUserFromMillewin(o);
			}
			return z;
		}

		/// <summary>
		/// The lookup key embeds the user's IdEsa, so each professional has its own entry in
		/// o.Parameter. Example: IdEsa "42" gives "GetProfessionista_42".
		/// </summary>
		internal static User GetUserByIdMw(Utility.GateParameters o, IdMwUser idmw)
		{
			User z = null;

			string str_key = "GetProfessionista_" + idmw.IdEsa;
			if (o.Parameter.ContainsKey(str_key))
			{
				z = (User)o.Parameter[str_key];
			}
			else
			{
				z = GetProfessionalFromMillewin(o, idmw);
			}

			return z;
		}

		/// <summary>
		/// Resolves a professional by fiscal code, first from "GET_MILLEWIN_PROFESSIONISTA_" plus
		/// the code in o.Parameter. Otherwise it maps the code to an IdMwUser and reuses
		/// GetUserByIdMw.
		/// </summary>
		internal static User GetUserByFiscalCode(Utility.GateParameters o, string cf)
		{
			User z = null;

			string key = "GET_MILLEWIN_PROFESSIONISTA_" + cf;
			if (o.Parameter.ContainsKey(key))
			{
				z = (User)o.Parameter[key];
			}
			else
			{
				// Returns null when IMillewin has no professional for this fiscal code.
				z = GetProfessionalByFiscalCodeFromMillewin(o, cf);
			}

			return z;
		}

		#endregion
		#region Beans

		/// <summary>
		/// Returns the patient XML as text, or an empty string if any step throws. A base64 string
		/// under "GET_MILLEWIN_PAZIENTE_DATA" is looked for in o.Parameter first, then in the queue
		/// parameters.
		/// </summary>
		internal static string DecodeXmlPayload(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			string z = string.Empty;
			try
			{
				string key = "GET_MILLEWIN_PAZIENTE_DATA";

				if (o.Parameter.ContainsKey(key))
				{
					string base64 = (string)o.Parameter[key];
					// Convert.FromBase64String throws FormatException on invalid input. The catch
					// below then returns the empty string, because z has not yet been assigned.
					byte[] encodedDataAsBytes = Convert.FromBase64String(base64);
					z = Encoding.UTF8.GetString(encodedDataAsBytes);
				}
				else if (x.ContainsKey(key))
				{
					string base64 = x.GetParameter(key);
					byte[] encodedDataAsBytes = Convert.FromBase64String(base64);
					z = Encoding.UTF8.GetString(encodedDataAsBytes);
				}
				else
				{
					// The generated XML is returned as is, with no base64 step, unlike the two
					// stored sources above.
					z = GeneratePatientXmlFromMillewin(o, x);
				}
			}
			catch (Exception e)
			{
				// The exception goes only to dXI8D533N. The caller sees an empty string and cannot
				// tell a failure from a missing payload.
				DEMAT_client.dXI8D533N("QueueExceptions: " + e.Message, e, "");
			}
			return z;
		}

		#endregion

		#region Queue
		/// <summary>
		/// Resolves an option value by code. Only the code "AssociaPaziente" is renamed to the key
		/// "ASSOCIA_PAZIENTE_OPZIONI", and every other code is used as the key unchanged. codice
		/// must not be null, since Equals is called on it.
		/// </summary>
		internal static string ResolveOption(Utility.GateParameters o, Dictionary<string, QueueParameter> x, string idmwincarico, string codice)
		{
			string z = string.Empty;
			string swap = codice;
			// The comparison is ordinal and case-sensitive, so "associapaziente" is not renamed.
			swap = (swap.Equals("AssociaPaziente") ? "ASSOCIA_PAZIENTE_OPZIONI" : swap);

			if (o.Parameter.ContainsKey(swap))
			{
				z = (string)o.Parameter[swap];
			}
			else if (x.ContainsKey(swap))
			{
				z = x.GetParameter(swap);
			}
			else
			{
				// The fallback receives the original codice, not the renamed key.
				z = GetOptionFromMillewin(o, idmwincarico, codice);
			}

			return z;
		}

		#endregion
		#region Credentials

		/// <summary>
		/// Gets the credentials for the Demat call. The credentials id comes from DaoTools for the
		/// uppercased origin and the request flag, and the key is that id plus "_Get_Credentials",
		/// the same suffix that SaveCredentials passes when storing.
		/// </summary>
		internal static Credentials GetDematCredentials(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Credentials z = null;

			string origineRichiesta = x.GetParameter("OriginRequest").ToUpper();
			// The flag is true only for the text "true" after trimming and lowercasing: " TRUE "
			// gives true, while "1" or "yes" give false.
			bool isDematRequest = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true";

			string idcredenziali = DaoTools.GetIdCredenzialiPerDemat(origineRichiesta, isDematRequest);

			string swapIdCredenziali = idcredenziali + "_Get_Credentials";
			if (o.Parameter.ContainsKey(swapIdCredenziali))
			{
				z = (Credentials)o.Parameter[swapIdCredenziali];
			}
			else if (x.ContainsKey(swapIdCredenziali))
			{
				// In the queue branch, the stored value is not read. The key's presence only
				// selects building the credentials through FPQVLp0K1 for the current user's fiscal
				// code. This method has no catch, so a null user throws to the caller.
				User u = GetCurrentUser(o);
				z = DEMAT_client.FPQVLp0K1(x, idcredenziali, u.CodiceFiscale);
			}
			else
			{
				z = GetDematCredentialsFromMillewin(o, x);
			}

			return z;
		}


		/// <summary>
		/// Same three-step lookup as GetDematCredentials, but the id comes from
		/// DaoTools.GetIdCredenzialiPerNRx. In the queue branch, the holder is the one returned by
		/// GetIntestatarioRicettaFromGlbParams instead of the current user.
		/// </summary>
		internal static Credentials GetNrxCredentials(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Credentials z = null;

			string origineRichiesta = x.GetParameter("OriginRequest").ToUpper();
			bool isRicettaRequest = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true";

			string idcredenziali = DaoTools.GetIdCredenzialiPerNRx(origineRichiesta, isRicettaRequest);

			string swapIdCredenziali = idcredenziali + "_Get_Credentials";
			if (o.Parameter.ContainsKey(swapIdCredenziali))
			{
				z = (Credentials)o.Parameter[swapIdCredenziali];
			}
			else if (x.ContainsKey(swapIdCredenziali))
			{
				User u = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);
				z = DEMAT_client.FPQVLp0K1(x, idcredenziali, u.CodiceFiscale);
			}
			else
			{
				z = GetNrxCredentialsFromMillewin(o, x);
			}

			return z;
		}

		#endregion

		#region QueueRow

		/// <summary>
		/// Resolves "CRM_VERSION" for a queue row. It checks o.Parameter first, then the row's
		/// DataExt parameters, then falls back to DEMAT_client.tUFirZQgd.
		/// </summary>
		internal static string ResolveRowParameter(Utility.GateParameters o, QueueRow x)
		{
			string z = string.Empty;
			// DataExt is decoded on every call, even when o.Parameter already has the key, so a
			// DataExt that fails to decode can throw here before any lookup.
			System.Collections.Generic.Dictionary<string, string> dataExt = GenericExtensionMethods.DecodeFromParamsXml(x.DataExt);
			string key = "CRM_VERSION";

			if (o.Parameter.ContainsKey(key))
			{
				z = (string)o.Parameter[key];
			}
			else if (dataExt.ContainsKey(key))
			{
				z = GenericExtensionMethods.GetParameter(dataExt, key);
			}
			else
			{
				z = DEMAT_client.tUFirZQgd(o, x);
			}

			return z;
		}
		#endregion

		#region Tuple

		/// <summary>
		/// Returns a pair of strings read under the ...IpDirParams and ...DirParams keys, in that
		/// order: Item1 and Item2.
		/// </summary>
		internal static Tuple<String, String> GetServerEndpoint(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Tuple<string, string> z = null;
			// The request flag picks the key prefix. Example: IS_DEMAT_REQUEST " True " gives keys
			// "DEMAT_CLIENT_SERVER_Get_LottiClientServerIpDirParams" and
			// "DEMAT_CLIENT_SERVER_Get_LottiClientServerDirParams". Any other value gives the
			// MESSAGE_SERVER pair.
			string origineRichiesta = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true" ?
				"DEMAT_CLIENT_SERVER" :
				"MESSAGE_SERVER";

			string swapIdCredenziali = origineRichiesta + "_Get_LottiClientServerIpDirParams";
			string swapIdCredenziali2 = origineRichiesta + "_Get_LottiClientServerDirParams";
			// Only the first key's presence is checked. The second is then read from the same
			// source, so both must be stored together.
			if (o.Parameter.ContainsKey(swapIdCredenziali))
			{
				string temp_string = (string)o.Parameter[swapIdCredenziali];
				string temp_string2 = (string)o.Parameter[swapIdCredenziali2];

				z = Tuple.Create(temp_string, temp_string2);
			}
			else if (x.ContainsKey(swapIdCredenziali))
			{
				string temp_string = x.GetParameter(swapIdCredenziali);
				string temp_string2 = x.GetParameter(swapIdCredenziali2);

				z = Tuple.Create(temp_string, temp_string2);
			}
			else
			{
				// Unlike the stored sources, this fallback fills empty values with defaults, so it
				// yields a non-null pair unless an exception occurs.
				z = GetServerEndpointFromMillewin(o, x);
			}

			return z;
		}

		/// <summary>
		/// Same lookup pattern as GetServerEndpoint, with the keys "_IP_DIR_PARAMS" and
		/// "_DIR_PARAMS". The fallback instead reads per-holder options and applies no defaults.
		/// </summary>
		internal static Tuple<String, String> GetAssociatedOptions(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Tuple<string, string> z = null;
			string origineRichiesta = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true" ?
				"DEMAT_CLIENT_SERVER" :
				"MESSAGE_SERVER";

			string swapIdCredenziali = origineRichiesta + "_IP_DIR_PARAMS";
			string swapIdCredenziali2 = origineRichiesta + "_DIR_PARAMS";
			if (o.Parameter.ContainsKey(swapIdCredenziali))
			{
				string temp_string = (string)o.Parameter[swapIdCredenziali];
				string temp_string2 = (string)o.Parameter[swapIdCredenziali2];

				z = Tuple.Create(temp_string, temp_string2);
			}
			else if (x.ContainsKey(swapIdCredenziali))
			{
				string temp_string = x.GetParameter(swapIdCredenziali);
				string temp_string2 = x.GetParameter(swapIdCredenziali2);

				z = Tuple.Create(temp_string, temp_string2);
			}
			else
			{
				z = GetAssociatedOptionsFromMillewin(o, x);
			}

			return z;
		}

		#endregion
		#region string

		/// <summary>
		/// The stored key "GET_IdPrivatoMedTrackPaziente" does not include the patient, so a stored
		/// value is returned for whichever patient is asked about.
		/// </summary>
		internal static string GetPatientIdentifier(Utility.GateParameters o, string cfPatient, IdMwPatient idMwPatient)
		{
			string z = String.Empty;


			string str_key = "GET_IdPrivatoMedTrackPaziente";
			if (o.Parameter.ContainsKey(str_key))
			{
				z = (string)o.Parameter[str_key];
			}
			else
			{
				z = GetPatientIdentifierFromMillewin(o, cfPatient, idMwPatient);
			}

			return z;
		}

		/// <summary>
		/// Resolves one extended referral value, stored under "GetExtendedImp_Queue_" plus myparam.
		/// Example: myparam "NOTE" gives "GetExtendedImp_Queue_NOTE". Otherwise it reads that value
		/// for the queue's patient and ID_IMPEGNATIVA from IMillewin.
		/// </summary>
		internal static string ResolveOptionForKey(Utility.GateParameters o, Dictionary<string, QueueParameter> x, string myparam)
		{
			string z = string.Empty;

			string str_key = "GetExtendedImp_Queue_" + myparam;
			if (o.Parameter.ContainsKey(str_key))
			{
				z = (string)o.Parameter[str_key];
			}
			else if (x.ContainsKey(str_key))
			{
				z = x.GetParameter(str_key);
			}
			else
			{
				z = GetImpegnativaExtensionFromMillewin(o, x, myparam);
			}


			return z;
		}

		#endregion

		#region get everything from millewin


		/// <summary>
		/// Returns null, which sends LoadPatient to the XML path, when no IMillewin is stored, when
		/// it is the DummyMillewin type, or when any step throws.
		/// </summary>
		static Patient GetPatientFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Patient z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				// The match is on the exact full type name, so a renamed or wrapped dummy would
				// not be skipped.
				if (millewin != null && !(millewin.GetType().FullName.Equals("TeldeMex.Server.DummyMillewin")))
				{
					string myparam = x.GetParameter("OriginRequest").ToUpper();
					IdMwPatient idMwPatient = new IdMwPatient(x.GetParameter("CODICE_FISCALE"));
					// The patient is looked up by the IdEsa of an IdMwPatient built from the
					// queue's fiscal code. A null result throws at the next line and is caught.
					Paziente paziente = millewin.GetPaziente(idMwPatient.IdEsa);

					string mytemp = null;
					// A null IdentificativoEsterno makes the ?. comparison false, so that case
					// also takes the else branch.
					if (paziente.IdentificativoEsterno?.Count > 0)
					{
						mytemp = paziente.IdentificativoEsterno.GetParameter(myparam);
					}
					else
					{
						mytemp = GetPatientIdentifier(o, myparam, idMwPatient); 
					}

                    // The pair of the uppercased origin and the chosen external identifier is
                    // handed to GetPazienteDemat to build the Patient.
                    KeyValuePair<string, string> secondoParam = new KeyValuePair<string, string>(myparam, mytemp);

                    z = paziente.GetPazienteDemat(secondoParam);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("GetMillewindata_Exceptions: " + e.Message, e, "");
			}
			return z;
		}

		/// <summary>
		/// Resolves the session user's IdMw and passes it through GetUserByIdMw, so a stored
		/// "GetProfessionista_" entry is preferred over a new IMillewin call.
		/// </summary>
		static User GetCurrentUserFromMillewin(Utility.GateParameters o)
		{
			User z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					IdMwUser idmw = millewin.User.IdMw;
					z = GetUserByIdMw(o, idmw);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("GetMillewindata_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Direct IMillewin lookup of a professional by IdMw. It returns null when IMillewin is
		/// absent or the call throws.
		/// </summary>
		static User GetProfessionalFromMillewin(Utility.GateParameters o, IdMwUser idmw)
		{
			User z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					z = millewin.GetProfessionista(idmw);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinProfPrescrittore_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Two-step lookup: fiscal code to IdMwUser, then GetUserByIdMw. A null id leaves the
		/// result null without throwing.
		/// </summary>
		static User GetProfessionalByFiscalCodeFromMillewin(Utility.GateParameters o, string cf)
		{
			User z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					IdMwUser idmw = millewin.GetIdMwProfessionistaByCodiceFiscale(cf);
					if (idmw != null)
					{
						z = GetUserByIdMw(o, idmw);
					}
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinDematDesc_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Produces the patient XML that LoadPatient parses. It uses the queue's fiscal code,
		/// project name and the operator IdEsa derived from UTENTE_PROGETTO.
		/// </summary>
		static string GeneratePatientXmlFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			string z = string.Empty;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					string cfPaziente = x.GetParameter("CODICE_FISCALE");
					string nomeProgetto = x.GetParameter("NOME_PROGETTO");
					IdMwUser IdMwOperatore = IdMwUser.GetIdMw(x.GetParameter("UTENTE_PROGETTO"));

					z = millewin.GeneraPublImpegnativaStringLight(cfPaziente, nomeProgetto, IdMwOperatore.IdEsa);					
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGenerateQualc'altraCosa_Exceptions: " + e.Message, e, "");
			}


			return z;
		}

		/// <summary>
		/// Returns an empty string when IMillewin is absent or the call throws, so callers cannot
		/// tell a missing option from a failure.
		/// </summary>
		static string GetOptionFromMillewin(Utility.GateParameters o, string idmwincarico, string codice)
		{
			string z = string.Empty;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					z = millewin.GetOpzionePerAssociante(idmwincarico, codice);
				}

			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGetASsociatePossibility_Exceptions: " + e.Message, e, "");
			}


			return z;
		}

		/// <summary>
		/// Chooses whose fiscal code the Demat credentials belong to, then loads them through
		/// DaoTools. A null holder throws inside the try, and the result stays null.
		/// </summary>
		static Credentials GetDematCredentialsFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Credentials z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					string origineRichiesta = x.GetParameter("OriginRequest").ToUpper();
					bool isDematRequest = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true";

					User loggedUser = GetCurrentUser(o);
					User IntestatarioTess = DEMAT_client.FSaareJ4w(o, x);
					User intestatarioCrd = null;

					// Origin names are compared after ToUpper, so the request's casing does not
					// matter. Only these six origins use the logged-in user as the credentials
					// holder.
					if (origineRichiesta.Equals("DIABETE") ||
						origineRichiesta.Equals("VIAGGIOIDEA") ||
						origineRichiesta.Equals("SERVERPRIVACY") ||
						origineRichiesta.Equals("CENTRALINOPRIVACY") ||
						origineRichiesta.Equals("DEMAT_CLIENT") ||
						origineRichiesta.Equals("DEMAT_CODECLINIC")
						)
					{
						intestatarioCrd = loggedUser;
					}
					else
					{
						// Every other origin resolves the holder through
						// DaoTools.GetIntestatarioCorrente with AssistitoTessera, choosing from
						// the logged user and the card holder from FSaareJ4w.
						string idcredenziali = DaoTools.GetIdCredenzialiPerDemat(origineRichiesta, isDematRequest);
						intestatarioCrd = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.AssistitoTessera, loggedUser, IntestatarioTess, idcredenziali, millewin, false, "");
					}

					z = DaoTools.GetCredenzialiPerDemat(origineRichiesta, isDematRequest, intestatarioCrd.CodiceFiscale, millewin);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGetCredentialsDemat_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		static Credentials GetNrxCredentialsFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Credentials z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					User assistito = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);
					string origineRichiesta = x.GetParameter("OriginRequest").ToUpper();
					bool isRicettaRequest = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true";
					string idcredenziali = DaoTools.GetIdCredenzialiPerNRx(origineRichiesta, isRicettaRequest);
					// The id and fiscal code passed here are passed again to GetCredenzialiDemat
					// to turn the Credenziali into the returned Credentials.
					Credenziali cred = DaoTools.GetCredenzialsWithProxyByMillewin(idcredenziali, assistito.CodiceFiscale, true, millewin);

					z = cred.GetCredenzialiDemat(idcredenziali, assistito.CodiceFiscale);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinNRxCredentialsDemat_Exceptions: " + e.Message, e, "");
			}
			return z;
		}

		/// <summary>
		/// The prefix is computed outside the try, so an exception from reading IS_DEMAT_REQUEST
		/// reaches the caller instead of being passed to dXI8D533N.
		/// </summary>
		static Tuple<string, string> GetServerEndpointFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Tuple<string, string> z = null;

			string origineRichiesta = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true" ? "DEMAT_CLIENT_SERVER" : "MESSAGE_SERVER";

			try
			{
				string clientServerIPDirParams = string.Empty;
				string clientServerDirParams = string.Empty;
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					// Option names embed the prefix. Example:
					// "LOTTI_CLIENT_SERVER_IP_DIR_MESSAGE_SERVER_PARAMS" for a non-Demat request.
					clientServerIPDirParams = millewin.GetOpzione(TipoOpzione.Mixed, "LOTTI_CLIENT_SERVER_IP_DIR_" + origineRichiesta + "_PARAMS");
					clientServerDirParams = millewin.GetOpzione(TipoOpzione.Mixed, "LOTTI_CLIENT_SERVER_DIR_" + origineRichiesta + "_PARAMS");
				}

				// The defaults below also apply when no IMillewin is stored, since both strings
				// start empty.
				if (string.IsNullOrEmpty(clientServerIPDirParams))
				{
					clientServerIPDirParams = GenericUtils.GetMillewinServerIp();
				}

				if (string.IsNullOrEmpty(clientServerDirParams))
				{
					clientServerDirParams = "/lottimw_client/";
				}

				z = Tuple.Create(clientServerIPDirParams, clientServerDirParams);

			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGetQueryOptionValue_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Reads the two directory options for the prescription holder from
		/// GetIntestatarioRicettaFromGlbParams. That call is outside the try, so its exceptions
		/// propagate to the caller.
		/// </summary>
		static Tuple<string, string> GetAssociatedOptionsFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			Tuple<string, string> z = null;

			string origineRichiesta = x.GetParameter("IS_DEMAT_REQUEST").Trim().ToLower() == "true" ? "DEMAT_CLIENT_SERVER" : "MESSAGE_SERVER";
			string clientServerIPDirParams = string.Empty;
			string clientServerDirParams = string.Empty;

			User _IntestatarioRicetta = DEMAT_client.GetIntestatarioRicettaFromGlbParams(o, x);

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					clientServerIPDirParams = millewin.GetOpzionePerAssociante(_IntestatarioRicetta.CodiceFiscale, origineRichiesta + "_IP_DIR_PARAMS");
					clientServerDirParams = millewin.GetOpzionePerAssociante(_IntestatarioRicetta.CodiceFiscale, origineRichiesta + "_DIR_PARAMS");

					// The tuple is only built when IMillewin is present. Otherwise the result is
					// null, unlike GetServerEndpointFromMillewin.
					z = Tuple.Create(clientServerIPDirParams, clientServerDirParams);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGetQueryOptionValue_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Returns an empty string when IMillewin is absent or the call throws.
		/// </summary>
		static string GetPatientIdentifierFromMillewin(Utility.GateParameters o, string cfPatient, IdMwPatient idMwPatient)
		{
			string z = String.Empty;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");
				
				if (millewin != null)
				{
					z = millewin.GetIdPrivatoMedTrackPaziente(cfPatient, idMwPatient.IdEsa);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("GetIdPrivatoMedTrackPazienteMW_Exceptions: " + e.Message, e, "");
			}

			return z;
		}

		/// <summary>
		/// Reads the extended value named by myparam for the referral identified by the queue's
		/// CODICE_FISCALE and ID_IMPEGNATIVA. Failures yield an empty string.
		/// </summary>
		static string GetImpegnativaExtensionFromMillewin(Utility.GateParameters o, Dictionary<string, QueueParameter> x, string myparam)
		{
			string z = string.Empty;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					string cfPaziente = x.GetParameter("CODICE_FISCALE");
					string idImpegnativa = x.GetParameter("ID_IMPEGNATIVA");

					z = millewin.GetExtendedImpegnativa(new IdMwPatient(cfPaziente), idImpegnativa, myparam);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinGetExtendendImp_Exceptions: " + e.Message, e, "");
			}


			return z;
		}

		#endregion

		#region set millewin

		/// <summary>
		/// Locks a password through EncryptedCredentialsWrapper for the IMillewin session user.
		/// Without IMillewin nothing happens, and errors are passed to dXI8D533N, so the caller
		/// gets no signal of failure.
		/// </summary>
		internal static void LockCredentialPassword(Utility.GateParameters o, string valore, string idCredenziali)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					EncryptedCredentialsWrapper.LockPassword(valore, idCredenziali, millewin.User);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("SetMillewinPasswordToLock_Exceptions: " + e.Message, e, "");
			}
		}

		/// <summary>
		/// Same pattern as LockCredentialPassword, deleting the stored password for the given
		/// holder and credentials id.
		/// </summary>
		internal static void DeleteCredentialPassword(Utility.GateParameters o, string cfIntestatario, string idCredenziali)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					EncryptedCredentialsWrapper.DeletePassword(cfIntestatario, idCredenziali, millewin.User);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("DeleteMillewinPassword_Exceptions: " + e.Message, e, "");
			}
		}

		/// <summary>
		/// Same pattern as DeleteCredentialPassword, deleting the PIN instead of the password.
		/// </summary>
		internal static void DeleteCredentialPin(Utility.GateParameters o, string cfIntestatario, string idCredenziali)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					EncryptedCredentialsWrapper.DeletePin(cfIntestatario, idCredenziali, millewin.User);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("DeleteMillewinPin_Exceptions: " + e.Message, e, "");
			}
		}

		internal static void SaveCredentials(Utility.GateParameters o, Credentials credentials)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					// The second argument is true only for a non-empty Pincode. The
					// "_Get_Credentials" suffix is the same one GetDematCredentials and
					// GetNrxCredentials append to the credentials id.
					EncryptedCredentialsWrapper.SetCredenziali(credentials.IdCredenziali, !string.IsNullOrEmpty(credentials.Pincode), credentials.CodiceFiscaleIntestatario, millewin.User,
						new Credenziali() { Username = credentials.Username, Password = credentials.Password, Pincode = credentials.Pincode }, null,
						"_Get_Credentials");
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("SetMilleWinCredenziali_Exceptions: " + e.Message, e, "");
			}
		}

		/// <summary>
		/// Writes one key/value pair onto the referral named by the queue's CODICE_FISCALE and
		/// ID_IMPEGNATIVA. Errors are swallowed.
		/// </summary>
		internal static void SetImpegnativaExtension(Utility.GateParameters o, Dictionary<string, QueueParameter> x, string keyextended, string valoreextended)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					string cfPatient = x.GetParameter("CODICE_FISCALE");
					string idImpegnativa = x.GetParameter("ID_IMPEGNATIVA");
					millewin.SetExtendedImpegnativa(new IdMwPatient(cfPatient), idImpegnativa, keyextended, valoreextended);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("SetMillewinExtendendImp_Exceptions: " + e.Message, e, "");
			}
		}

		/// <summary>
		/// List overload of SetImpegnativaExtension, writing all pairs in a single
		/// SetExtendedImpegnativa call.
		/// </summary>
		internal static void SetImpegnativaExtensionList(Utility.GateParameters o, Dictionary<string, QueueParameter> x, System.Collections.Generic.List<KeyValuePair<string, string>> mylist)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					string cfPatient = x.GetParameter("CODICE_FISCALE");
					string idImpegnativa = x.GetParameter("ID_IMPEGNATIVA");
					millewin.SetExtendedImpegnativa(new IdMwPatient(cfPatient), idImpegnativa, mylist);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("SetMillewinExtendendImpListParams_Exceptions: " + e.Message, e, "");
			}
		}

		/// <summary>
		/// Aborts the referral named by the queue's CODICE_FISCALE and ID_IMPEGNATIVA. Like the
		/// other setters, it does nothing without IMillewin and swallows errors.
		/// </summary>
		internal static void AbortImpegnativa(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					IdMwPatient idmwPaziente = new IdMwPatient(x.GetParameter("CODICE_FISCALE"));
					string idImpegnativa = x.GetParameter("ID_IMPEGNATIVA");

					millewin.AbortImpegnativa(idmwPaziente, idImpegnativa);
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinAbortImpegnativa_Exceptions: " + e.Message, e, "");
			}
		}

		internal static IdMwUser GetIdMwUserForPatient(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{
			IdMwUser z = null;

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");
				if (millewin != null)
				{
					// The "TestPing" message is sent through HiNWe2wG8 before the lookup, so it is
					// sent even when the lookup then fails.
					DEMAT_client.HiNWe2wG8("TestPing", null, "");
					IdMwPatient idmwPaziente = new IdMwPatient(x.GetParameter("CODICE_FISCALE"));
					// The owner id found for the patient is wrapped by IdMwUser.GetIdMw. Any
					// failure leaves the result null.
					z = IdMwUser.GetIdMw(millewin.GetIdTitolareFromIdPaziente(idmwPaziente));
				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinRemoteCheck_Exceptions: " + e.Message, e, "");
			}
			return z;
		}

		/// <summary>
		/// Marks the referral by writing the current user's IdEsa under "E_STATUS", then sends a
		/// message naming the current user and the operator from UTENTE_PROGETTO.
		/// </summary>
		internal static void SetImpegnativaAndLog(Utility.GateParameters o, Dictionary<string, QueueParameter> x)
		{

			try
			{
				IMillewin millewin = (IMillewin)o.GetParameter("MILLEWIN");

				if (millewin != null)
				{
					User paziente = GetCurrentUser(o);

					IdMwUser idMwOperatore = IdMwUser.GetIdMw(x.GetParameter("UTENTE_PROGETTO"));

					string idimpegnativa = x.GetParameter("ID_IMPEGNATIVA");

					IdMwPatient idmwpaziente = new IdMwPatient(x.GetParameter("CODICE_FISCALE"));

					// This write happens before the operator lookup, so a later failure in the
					// lookup or the message does not undo it. A null current user throws here, and
					// nothing is written.
					millewin.SetExtendedImpegnativa(idmwpaziente, idimpegnativa, "E_STATUS", paziente.IdMw.IdEsa);

					User operatore = GetUserByIdMw(o, idMwOperatore);

					// The operator's names use ?., so a null operator gives blank names, while the
					// current user must be non-null by this point.
					DEMAT_client.HiNWe2wG8("Firmatario[" + paziente.Nome + " " + paziente.Cognome + "], Paziente[" + operatore?.Nome + " " + operatore?.Cognome + "]", null, "");

				}
			}
			catch (Exception e)
			{
				DEMAT_client.dXI8D533N("MillewinSetStatoFirmato_Exceptions: " + e.Message, e, "");
			}
		}

		#endregion
	}
}
