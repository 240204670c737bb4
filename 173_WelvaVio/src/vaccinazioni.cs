/*
 * Records a vaccination with a remote REST service and exposes that service's lookup lists.
 * SalvaVaccinazione decodes a base64 XML request and checks its page and timestamp. It resolves
 * patient and doctor tax codes through local database adapters and matches the lot against
 * GetLotti to get a formulation id. It then signs the JSON payload with a client certificate
 * through HashAndSign and posts it with a bearer token from GetToken. On success it fetches the
 * receipt PDF and files it in the patient record through saveAllegato. The lookup methods and
 * CancellaVaccinazioni share one pattern: a URL from regional configuration with a built-in
 * fallback, one GetToken call per request, and the response content returned.
 */
using Beans;
using Beans.Interface;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace WelvaVio
{
	/// <summary>
	/// Apart from the database connection parameters the instance holds no state, so one instance
	/// can serve repeated calls; every public method builds its own RestClient and request.
	/// </summary>
	public class vaccinazioni
	{
		/// <summary>
		/// Connection settings passed to the patient, user and vaccine adapters while saving; read
		/// once in the constructor and never reassigned.
		/// </summary>
		private DBConnectionParams _connectionParams;

		public vaccinazioni()
		{
			// Parsed from the DSN connection string at construction time, so a later change of
			// that string only reaches a new instance.
			_connectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
		}

		/// <summary>
		/// Returns the remote administration id on success and an empty string on every rejected or
		/// failed path handled here, most of them after a message box. Exceptions raised before the
		/// HTTP try block propagate to the caller: XML parsing, missing mandatory nodes, adapter
		/// lookups and certificate loading.
		/// </summary>
		public string SalvaVaccinazione(string parameters)
		{
			// ServicePointManager properties are process-wide statics, so this callback and
			// protocol set apply to later connections in the whole process. The callback accepts a
			// server certificate only when no SSL policy error is reported.
			ServicePointManager.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

			// Bitwise combination that enables TLS 1.0, 1.1 and 1.2 together.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			// The argument arrives as base64 text of UTF-8 XML; decoding overwrites the parameter,
			// so everything below works on the XML string.
			parameters = Encoding.UTF8.GetString(Utility.GenericUtils.base64Decode(parameters));

			var xdocctrl = new XmlDocument();
			xdocctrl.LoadXml(parameters);

			var inizio = xdocctrl.SelectSingleNode("TWWEB/TWWEBINFO/INITIAL_PAGE")?.InnerText;

			DateTime dataSistema;

			// The timestamp must match the exact pattern: day, month, year, hour, dot, minute,
			// dot, then seconds and milliseconds with no separator. On a mismatch TryParseExact
			// leaves dataSistema at DateTime.MinValue, which then fails the today check below.
			DateTime.TryParseExact(xdocctrl.SelectSingleNode("TWWEB/TWWEBINFO/TIME_STAMP").InnerText,
					"ddMMyyyyHH.mm.ssfff", CultureInfo.InvariantCulture,
					DateTimeStyles.None,
					out dataSistema);

			// Only requests whose INITIAL_PAGE starts with VACCINAZIONE are processed; any other
			// page returns an empty string without showing anything.
			if (inizio.StartsWith("VACCINAZIONE"))
			{
				// Compares only the date part of the client timestamp with the local machine date,
				// so a client clock set to another day blocks the save.
				if (dataSistema.Date != DateTime.Today)
				{
					Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Data di sistema non valida, usare la data del giorno.", "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return "";
				}
			}
			else
			{
				return "";
			}

			// PATIENT/ID is wrapped in IdMwPatient and its IdStr loads the local patient; the tax
			// code sent to the service comes from that record, not from the XML.
			var CodiceFiscalePaziente = xdocctrl.SelectSingleNode("TWWEB/PATIENT/ID").InnerText;
			var idPaz = new IdMwPatient(CodiceFiscalePaziente);
			var paz = ((IPatientAdapter<Beans.IPaziente>)new PazienteAdapter(_connectionParams)).GetPatientFromId(idPaz.IdStr);
			var cr = ((IPazienteBase)paz).CodiceFiscale;

			// Local user id of the doctor, resolved to a tax code further down through the user
			// adapter.
			var codiceMedico = xdocctrl.SelectSingleNode("TWWEB/USER/ID").InnerText;

			var minsan = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/CODICEMINSAN").InnerText;
			var lotto = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/NUMERO_LOTTO").InnerText;
			// Optional nodes use ?. so a missing node yields null. The mandatory ones above and
			// below (CODICEMINSAN, NUMERO_LOTTO, DATA) throw NullReferenceException when absent.
			var comboSito = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/SITO")?.InnerText;
			var sitoDesc = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/SITODESC")?.InnerText;
			var modalitaSomministrazione = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/COMBOMOD")?.InnerText;
			var confcateg = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/CONFCATEG")?.InnerText;
			var cfUtente = string.Empty;
			var cfUtenteAcc = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/CODFISCALEACCOMPAGNATORE")?.InnerText;
			var codCondizioneRischio = string.Empty;
			var dataSomministrazione = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/DATA").InnerText;

			// This formatted timestamp date is also what the dto sends as dataSomministrazione, so
			// the administration date always equals the request date, not the DATA node.
			var dataSistemaFormattata = dataSistema.ToString("ddMMyyyy");
			// Compares the same timestamp as ddMMyyyy strings against DateTime.Now and stops with
			// an error icon when they differ.
			if (!dataSistemaFormattata.Equals(DateTime.Now.ToString("ddMMyyyy")))
			{
				Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("La data di sistema non corrisponde alla data odierna.", "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return "";
			}

			DateTime.TryParseExact(dataSomministrazione, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTimeParsed);

			var codiceCondizionan = string.Empty;
			var codiceCatrischioPros = string.Empty;

			// CODCATEGRISCHIO carries a MED_ prefix that is stripped before use, e.g. MED_12
			// becomes 12; the result is sent as codCondizioneRischio.
			if(xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/CODCATEGRISCHIO")?.InnerText != null)
            {
				codiceCondizionan = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/CODCATEGRISCHIO")?.InnerText.Replace("MED_", "");
			}

			// GetLotti makes its own token request plus a download of the full lot list. It sits
			// outside any try block, so a deserialization exception there reaches the caller.
			var lotti = GetLotti();
			if(xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/LOTTO_ID")?.InnerText != null)
            {
				// LOTTO_ID loses its LOTT_ prefix, e.g. LOTT_7 becomes 7, and is sent as
				// codCategoriaRischio.
				codiceCatrischioPros = xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/LOTTO_ID")?.InnerText.Replace("LOTT_", "");
			}

			if (modalitaSomministrazione == "VACCINAZIONE ESEGUITA") //CodModSomministrazione.4 (vaccinazione eseguita)
			{
				var SommDateTime = DateTime.TryParseExact(xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/DATA").InnerText, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None,
					out DateTime dtTempSomm);
				var temp = dtTempSomm.ToString("ddMMyyyy");

			}

			// Kept in a variable because the same adapter later resolves the doctor linked to the
			// stored vaccine.
			IUserAdapter<Beans.IUser> gestioneCompletaUsers = new UserAdapter(_connectionParams);
			// The returned user is cast to INorvatecUser to reach CodiceFiscale; a user of another
			// type makes the cast throw.
			cfUtente = ((Beans.INorvatecUser)gestioneCompletaUsers.GetUserFromId(new IdMwUser(codiceMedico).IdStr)).CodiceFiscale;

			// The value read here only serves as the folder of the client certificate file. With
			// the fallback 8443 the certificate path becomes relative and is resolved against the
			// process working directory.
			var urlApi = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "VaccinazioniApiPortable_Input", "");
			if (string.IsNullOrEmpty(urlApi))
			{
				urlApi = "8443";
			}

			// Mode 04, type 1 and consent 1 are fixed and do not depend on COMBOMOD. The time is
			// the local current time as HHmm, e.g. 09:05 becomes 0905.
			var dto = new VaccinazioneDto();
			dto.codModSomministrazione = "04";
			dto.codSitoInoculazione = GetSommVac(comboSito);
			dto.codFiscaleAssistito = ((IPazienteBase)paz).CodiceFiscale;
			dto.codFiscaleMedico = cfUtente;
			dto.codFiscaleAccompagnatore = cfUtenteAcc;
			dto.codMinsan = minsan;
			dto.lotto = lotto;
			dto.codTipSomministrazione = "1";
			dto.oraSomministrazione = DateTime.Now.ToString("HHmm");
			dto.codCondizioneRischio = codiceCondizionan;
			dto.codCategoriaRischio = codiceCatrischioPros;
			dto.flgConsenso = "1";
			// The pregnancy flag is S only when CONFCATEG is exactly S; null, empty or any other
			// value gives N.
			dto.flgGravidanza = confcateg == "S" ? "S" : "N";
			dto.dataSomministrazione = dataSistemaFormattata;
			try
			{
				// A lot must match both minsan and lot number. No match gives null and the
				// .idFormulazione access throws; a null lotti list from GetLotti throws in
				// FirstOrDefault. Both cases end in the catch below.
				dto.idFormulazione = lotti.FirstOrDefault(v => v.codMinsan == minsan && v.lotto == lotto).idFormulazione;
			}
			catch (Exception ex)
			{
				Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore nell'ottenimento dell'id formulazione.", "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return "";
			}

			// certificato digitale
			var cert = new X509Certificate2(urlApi + "\\GalveviaAPIClientCert.pfx", "<CERTIFICATE_PASSWORD>");
			// Serialized once and reused for the signature and for the request log entry.
			var jsonData = JsonConvert.SerializeObject(dto);


			// SHA-256 over the UTF-8 bytes of the JSON, signed with the certificate's RSA private
			// key; the base64 of the result travels in the Signature header.
			var signedData = HashAndSign(Encoding.UTF8.GetBytes(jsonData), cert);

			var urlVaccinazione = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "VaccinazioneApi_Url", "");
			if (string.IsNullOrEmpty(urlVaccinazione))
			{
				urlVaccinazione = "https://api.regione.example:8080/re-svac/source/api/v1/vaccinazione";
			}

			var jsonResponse = string.Empty;

			try
			{
				// Ignoring nulls and unknown members lets an error body parse as the success type:
				// it simply yields a null idSomministrazione, and control falls through to the
				// Failure branch.
				var settings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, MissingMemberHandling = MissingMemberHandling.Ignore };

				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(jsonData, "CamapniaCom_Vaccinazioni", "Comp_vaccinazioni", "SalvaVaccinazioni", false);

				var client = new RestClient(urlVaccinazione);
				var request = new RestRequest { Method = Method.Post };
				// GetToken runs a separate POST first. When it fails it returns an empty string or
				// null, and the header then carries only the Bearer prefix.
				request.AddHeader("Authorization", "Bearer " + GetToken());
				request.AddHeader("Signature", Convert.ToBase64String(signedData));
				request.AddJsonBody(dto);

				// RestSharp's Execute reports transport failures inside the response instead of
				// throwing, so Content can be null and is replaced with an empty string.
				jsonResponse = client.Execute(request).Content ?? string.Empty;

				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(jsonData, "WelvaVio_Vaccinazioni", "Comp_Vaccinazioni", "Response", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(jsonResponse, "WelvaVio_Vaccinazioni", "Comp_Vaccinazioni", "Data", false);

				string idSomministrazione = JsonConvert.DeserializeObject<VaccinazioneResponse>(jsonResponse, settings)?.idSomministrazione;

				// A non-empty id is the only success signal; the HTTP status code is not checked.
				if (!string.IsNullOrEmpty(idSomministrazione))
				{
					var msgResponse = "Salvataggio vaccinazioni effettuato correttamente.";

					// The receipt step is best-effort. Any exception while fetching, looking up
					// the vaccine or attaching is swallowed; the save still counts as done and
					// only the extra message line is left out.
					try
					{
						var ricevuta = GetRicevutaVaccinazione(idSomministrazione, cfUtente);

						IMillewin ws = new DAO.Millewin.Millewin();

						// NOME_VACCINO holds hex text; ConvertHexToString turns each two-digit
						// pair into one character to rebuild the id used for the local vaccine
						// lookup.
						var minsan_id = ConvertHexToString(xdocctrl.SelectSingleNode("TWWEB/TWWEBDATA/NOME_VACCINO").InnerText);
						var vaccinoDb = ((IVaccinoAdapter<Beans.Vaccino>)new VaccinoAdapter(_connectionParams)).GetVaccinoByID(minsan_id, idPaz.IdStr);
						// The receipt is filed under the doctor recorded on the local vaccine row,
						// and that doctor's credentials open the session below.
						var medico = gestioneCompletaUsers.GetUserFromId(vaccinoDb.IdMedico.IdStr);

						// This name already ends in .pdf and saveAllegato appends another .pdf, so
						// the file written is named like <guid>.pdf.pdf.
						var allegatoTempFile = Path.Combine(Path.GetTempPath(), string.Format("{0}.pdf", Guid.NewGuid()));

						// Connetti must come before saveAllegato because the attachment is
						// inserted through this session; Disconnetti closes it afterwards.
						ws.Connetti("cmp", string.Empty, ((Beans.INorvatecUser)medico).Username, ((Beans.INorvatecUser)medico).Password, null);
						saveAllegato(idPaz, ricevuta, ws, allegatoTempFile, "REF____ECAMPAIN");
						ws.Disconnetti();

						msgResponse += "\n" + "Ricevuta inserita in cartella paziente.";
					}
					catch (Exception ex)
					{

					}

					Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(msgResponse, "Salvataggio vaccinazioni eseguito", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return idSomministrazione;
				}
				else
				{
					// An empty body deserializes to null here as well, so the null-conditional
					// chain skips both specific branches and ends at the generic error message
					// with no detail.
					var error = JsonConvert.DeserializeObject<Failure>(jsonResponse);
					// The business code is checked before the status field; both are compared as
					// strings taken from the Failure body.
					if (error?.apierror?.businessErrorCode == "164")
					{
						Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Data di somministrazione per questo paziente già presente.", "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return "";
					}
					else if (error?.apierror?.statusCode == "503")
					{

						Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Servizio non al momento non disponibile, riprovare più tardi.", "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return "";
					}
					else
					{
						Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore nella chiamata. " + error?.apierror?.message, "Salvataggio vaccinazioni non eseguito", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return "";
					}
				}
			}
			catch (Exception)
			{
				// Any exception after the request began ends here: the response received so far,
				// possibly empty, is logged and an empty string returned without a message.
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(jsonResponse, "WelvaVio_Vaccinazioni", "Comp_Vaccinazioni", "ResponseError", false);

				return "";
			}
		}

		/// <summary>
		/// Maps the site label chosen on the form to the service's site code; several labels share
		/// a code. Null or any unlisted label falls to SDD, e.g. LRL Glutei Sx gives GLS while an
		/// unknown label gives SDD.
		/// </summary>
		private static string GetSommVac(string v)
		{
			return v switch
			{
				"SIN SPALLA DESTRA" or "LRL Deltoide Dx" => "SDD",
				"SIN SPALLA SINISTRA" or "LRL Deltoide Sx" => "SDS",
				"SIG SPALLA SINISTRA" => "SDS",
				"MUS SPALLA DESTRA" or "LRL Glutei Dx" => "GLD",
				"MUS SPALLA SINISTRA" or "LRL Glutei Sx" => "GLS",
				_ => "SDD",
			};
		}

		/// <summary>
		/// Reads two hex digits at a time and appends the character with that code, e.g. 4142 gives
		/// codes 65 and 66, that is AB. An empty input returns an empty string. An odd length makes
		/// the final Substring(0, 2) throw, and non-hex digits make ToUInt32 throw a
		/// FormatException.
		/// </summary>
		public static string ConvertHexToString(string HexValue)
		{
			var StrValue = "";
			while (HexValue.Length > 0)
			{
				StrValue += Convert.ToChar(Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
				// Drops the pair just read, so the loop runs Length / 2 times.
				HexValue = HexValue.Substring(2, HexValue.Length - 2);
			}

			return StrValue;
		}

		/// <summary>
		/// Requests an access token, sending username, password and grant_type as form fields.
		/// Returns the access_token value, or null when that value is empty. Returns an empty
		/// string when the body is null, not JSON, or lacks access_token.
		/// </summary>
		public string GetToken()
		{
			ServicePointManager.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			var strUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "TokenApi_Url", "");
			if (string.IsNullOrEmpty(strUrl))
			{
				strUrl = "https://api.regione.example:8445/token";
			}

			// Each configured value replaces its default only when it is non-empty.
			var strUser = "MMG";
			var s = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "VaccinazioniApi_UserMMG", "");
			if (!string.IsNullOrEmpty(s))
			{
				strUser = s;
			}

			var strPass = "<VACCINAZIONI_API_PASSWORD>";
			s = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "VaccinazioniApi_PassMMG", "");
			if (!string.IsNullOrEmpty(s))
			{
				strPass = s;
			}

			var strCodeGrant = "client_credentials";

			var client = new RestClient(strUrl);
			var request = new RestRequest { Method = Method.Post };
			request.AddHeader("Accept", "application/json");
			request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
			// The true argument has RestSharp URL-encode each value into the form body of this
			// POST.
			request.AddParameter("username", strUser, true);
			request.AddParameter("password", strPass, true);
			request.AddParameter("grant_type", strCodeGrant, true);

			var response = client.Execute(request);
			string returnToken = response.Content;

			// Logging shares the try block with parsing, so a logging failure also produces the
			// empty-string result.
			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(strUrl, "WelvaVio_GetToken", "WelvaVio", "GetToken", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString(), "WelvaVio_GetToken", "WelvaVio", "GerToken", false);

				var jsonOject = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(returnToken);
				// An error body without access_token makes the indexer throw KeyNotFoundException,
				// which the catch below turns into the empty return.
				var accessToken = jsonOject["access_token"].ToString();

				return accessToken.Length > 0 ? accessToken : null;
			}
			catch (Exception ex)
			{
			}
			return "";
		}

		/// <summary>
		/// Returns the administration-mode list as the raw response content, unparsed. Callers must
		/// handle error bodies or null content themselves; logging failures are swallowed and never
		/// change the result.
		/// </summary>
		public string GetModSomm()
		{
			var urlModSomm = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "ModSommApi_Url", "");
			if (string.IsNullOrEmpty(urlModSomm))
			{
				urlModSomm = "https://api.regione.example:8443/re-svac/source/api/v1//ModalitaSomministrazioni";
			}

			var client = new RestClient(urlModSomm);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());
			var response = client.Execute(request);
			string modSom = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlModSomm, "WelvaVio_ModSomm", "WelvaVio", "ModSomm", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_ModSomm", "WelvaVio", "ModSomm", false);
			}
			catch (Exception ex)
			{
			}

			return modSom;
		}

		/// <summary>
		/// Returns the administration-type list as raw content; unlike the other lookups it sends
		/// an Accept header instead of Content-type.
		/// </summary>
		public string GetTipologie()
		{
			var urlTipoSomm = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "TipoSommApi_Url", "");
			urlTipoSomm = "https://api.regione.example:8443/re-svac/source/api/v1//TipologiaSomministrazione";
			var client = new RestClient(urlTipoSomm);

			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Accept", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());

			var response = client.Execute(request);
			string returnSom = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlTipoSomm, "WelvaVio_TipoSomm", "WelvaVio", "Tipologie", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_TipoSomm", "WelvaVio", "Tipologie", false);
			}
			catch (Exception ex)
			{
			}

			return returnSom;
		}

		/// <summary>
		/// Returns the inoculation-site list as raw content, following the same fallback, token and
		/// logging pattern as GetModSomm.
		/// </summary>
		public string GetSitoInoculo()
		{
			var urlSitoInoc = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "SitoInocApi_Url", "");
			if (string.IsNullOrEmpty(urlSitoInoc))
			{
				urlSitoInoc = "https://api.regione.example:8443/re-svac/source/api/v1//SitoInoculoVaccino";
			}

			var client = new RestClient(urlSitoInoc);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());
			var response = client.Execute(request);
			string siti = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlSitoInoc, "WelvaVio_SitoInoculo", "WelvaVio", "SitoInoculo", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_SitoInoculo", "WelvaVio", "SitoInoculo", false);
			}
			catch (Exception ex)
			{
			}

			return siti;
		}

		/// <summary>
		/// Returns the risk-category list as raw content; a token failure still sends the request,
		/// with an empty bearer value.
		/// </summary>
		public string GetCategorieRischio()
		{
			var url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "CategoriaRischioApi_Url", "");
			if (string.IsNullOrEmpty(url))
			{
				url = "https://api.regione.example:8443/re-svac/source/api/v1/CategoriaRischio";
			}

			var client = new RestClient(url);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());
			var response = client.Execute(request);
			var toRet = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVio_CategoriaRischio", "WelvaVio", "CategoriaRischio", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_CategoriaRischio", "WelvaVio", "CategoriaRischio", false);
			}
			catch (Exception ex)
			{
			}

			return toRet;
		}

		/// <summary>
		/// Returns the beneficiary-type list as raw content, with the same configuration fallback
		/// and swallowed logging errors.
		/// </summary>
		public string GetTipoBeneficiario()
		{
			var url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "TipologiaBeneficiarioApi_Url", "");
			if (string.IsNullOrEmpty(url))
			{
				url = "https://api.regione.example:8443/re-svac/source/api/v1/TipologiaBeneficiario";
			}

			var client = new RestClient(url);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());

			var response = client.Execute(request);
			var toRet = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVio_TipoBeneficiario", "WelvaVio", "TipoBeneficiario", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_TipoBeneficiario", "WelvaVio", "TipoBeneficiario", false);
			}
			catch (Exception ex)
			{
			}

			return toRet;
		}

		/// <summary>
		/// Returns the risk-condition list as raw content; nothing is validated, so an error body
		/// is returned as if it were data.
		/// </summary>
		public string GetCondizioniRischio()
		{
			var url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "CondizioneRischioApi_Url", "");
			if (string.IsNullOrEmpty(url))
			{
				url = "https://api.regione.example:8443/re-svac/source/api/v1/CondizioneRischio";
			}

			var client = new RestClient(url);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());
			var response = client.Execute(request);
			var toRet = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVio_CondizioneRischio", "WelvaVio", "CondizioneRischio", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_CondizioneRischio", "WelvaVio", "CondizioneRischio", false);
			}
			catch (Exception ex)
			{
			}
			return toRet;
		}

		/// <summary>
		/// Returns the drug list as raw content. It applies the same process-wide TLS settings as
		/// SalvaVaccinazione before calling, and its log entry puts the HTTP status code on a line
		/// before the body.
		/// </summary>
		public string GetFarmaci()
		{
			ServicePointManager.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			var urlGetFarmaci = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "FarmaciApi_Url", "");
			if (string.IsNullOrEmpty(urlGetFarmaci))
			{
				urlGetFarmaci = "https://api.regione.example:8443/re-svac/source/api/v1/FarmaciBatch";
			}

			var client = new RestClient(urlGetFarmaci);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());

			var response = client.Execute(request);
			var farmaci = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlGetFarmaci, "WelvaVio_Farmaci", "WelvaVio", "Farmaci", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\n" + response.Content, "WelvaVio_Farmaci", "WelvaVio", "Farmaci", false);
			}
			catch (Exception ex)
			{
			}

			return farmaci;
		}

		/// <summary>
		/// Returns every lot as raw JSON; GetLotti parses it for the formulation lookup in
		/// SalvaVaccinazione. The log uses the same source label as GetFarmaci, with Lotti as the
		/// operation.
		/// </summary>
		public string GetLottiAll()
		{
			ServicePointManager.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			var urlGetFarmaci = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "GetLotti_URL", "");
			if (string.IsNullOrEmpty(urlGetFarmaci))
			{
				urlGetFarmaci = "https://api.regione.example:9000/re-svac/source/api/v1/farmaci_lotti_aic_mms/lotti/all";
			}

			var client = new RestClient(urlGetFarmaci);
			var request = new RestRequest { Method = Method.Get };
			request.AddHeader("Content-type", "application/json");
			request.AddHeader("Authorization", "Bearer " + GetToken());

			var response = client.Execute(request);
			var lotti = response.Content;

			try
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlGetFarmaci, "WelvaVio_Farmaci", "WelvaVio", "Lotti", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_Farmaci", "WelvaVio", "Lotti", false);
			}
			catch (Exception ex)
			{
			}

			return lotti;
		}

		/// <summary>
		/// Builds the receipt URL by appending the doctor tax code, a slash and the administration
		/// id, so a configured base must end with a slash. Returns the blob of the Allegato body.
		/// Any failure is logged with its message and rethrown, including a null body
		/// (deserialization throws) or an empty one (content is null).
		/// </summary>
		public byte[] GetRicevutaVaccinazione(string idSomministrazione, string cfMedico)
		{
			try
			{
				var urlApi = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "RicevutaApi_Url", "");
				if (string.IsNullOrEmpty(urlApi))
				{
					urlApi = "https://api.regione.example:8080/re-svac/source/api/v1/";
				}

				urlApi = urlApi + cfMedico + "/" + idSomministrazione;

				var strApiKey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "ApiSecretKey_5", "");

				var client = new RestClient(urlApi);
				var request = new RestRequest { Method = Method.Get };
				request.AddHeader("Authorization", "Bearer " + GetToken());
				var response = client.Execute(request);

				var content = JsonConvert.DeserializeObject<Allegato>(response.Content);

				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(urlApi, "WelvaVio_getRicevuta", "welvaVio", "Ricevuta", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_getRicevuta", "welvaVio", "Ricevuta2", false);

				return content.blob;
			}
			catch (Exception ex)
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "WelvaVio_ResponseError", "WelvaVio", "Ricevuta", false);

				throw;
			}
		}

		/// <summary>
		/// Asks the service to cancel an administration, signing a two-field payload the same way
		/// as the save. Returns DEL on HTTP 200 after a message, the raw body on any other status,
		/// and an empty string when anything throws, such as loading the certificate or signing.
		/// </summary>
		public string CancellaVaccinazioni(string idSomministrazione, string cfMedico)
		{
			try
			{
				var urlDelVaccinazione = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "CancellaVaccinazioneApi_Url", "");
				if (string.IsNullOrEmpty(urlDelVaccinazione))
				{
					urlDelVaccinazione = "https://api.regione.example:8080/re-svac/source/api/v1/vaccinazione/cancella";
				}

				// Same configuration key and fallback as SalvaVaccinazione, so both methods load
				// the certificate from the same location.
				var pathToCert = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GALVEVIA", "VaccinazioniApiPortable_Input", "");
				if (string.IsNullOrEmpty(pathToCert))
				{
					pathToCert = "8443";
				}

				var cert = new X509Certificate2(pathToCert + "\\GalveviaAPIClientCert.pfx", "<CERTIFICATE_PASSWORD>");

				// Anonymous-type properties serialize in declaration order, and the same shape is
				// rebuilt for the body and for the log entry.
				var jsonData = JsonConvert.SerializeObject(new { idSomministrazione = idSomministrazione, codFiscaleMedico = cfMedico });

				var signedData = HashAndSign(Encoding.UTF8.GetBytes(jsonData), cert);

				var client = new RestClient(urlDelVaccinazione);
				var request = new RestRequest { Method = Method.Post };
				request.AddHeader("Content-type", "application/json");
				request.AddHeader("Authorization", "Bearer " + GetToken());
				request.AddHeader("Signature", Convert.ToBase64String(signedData));
				request.AddJsonBody(new { idSomministrazione = idSomministrazione, codFiscaleMedico = cfMedico });

				var response = client.Execute(request);
				var jsonResponse = response.Content;

				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(new { idSomministrazione = idSomministrazione, codFiscaleMedico = cfMedico }), "WelvaVio_Cancella", "WelvaVio", "Cancella", false);
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVio_CancellaResponse", "WelvaVio", "Response", false);

				// Only status 200 counts as success; the body is not inspected in that case.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Vaccinazione salvata in Galvevia è stata settata con indicazione 'Vaccinazione non eseguita' per errato inserimento.", "Salvataggio vaccinazioni eseguito", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return "DEL";
				}

				return jsonResponse;
			}
			catch (Exception ex)
			{
				DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "WelvaVio_CamcellaResponse", "WelvaVio", "Response", false);

				return "";
			}
		}

		/// <summary>
		/// Writes the receipt bytes to disk, first deleting any file at that path, then inserts the
		/// file into the patient record under the given category with code CPE0 and the current
		/// time. A null ricevuta makes WriteAllBytes throw, which the caller's inner catch absorbs.
		/// </summary>
		private void saveAllegato(Beans.Interface.IIdMw paz, byte[] ricevuta, Elvetia.Millewin.Contract.IMillewin ws, string allegatoTempFile, string categoria)
		{
			var allegatoFile = allegatoTempFile + ".pdf";

			if (File.Exists(allegatoFile))
				File.Delete(allegatoFile);

			File.WriteAllBytes(allegatoFile, ricevuta);

			ws.InserisciCertificatoConAllegato(paz, categoria, "CPE0",
				string.Empty, allegatoFile, DateTime.Now, null, null, null);
		}

		/// <summary>
		/// Parses the lot JSON into LottiVaccino items. An empty body yields null, a null body
		/// throws, and a body that is not a JSON array, such as an error object, throws a
		/// serialization exception.
		/// </summary>
		public List<LottiVaccino> GetLotti()
		{
			var strResponse = string.Empty;
			string jsonString = GetLottiAll();

			var items = JsonConvert.DeserializeObject<List<LottiVaccino>>(jsonString);

			return items;
		}

		#region prova/test/draft

		/// <summary>
		/// Hashes the data with SHA-256 and signs that hash with the certificate's private key
		/// under the SHA-256 OID; RSACryptoServiceProvider produces a PKCS#1 v1.5 signature. The
		/// key must be CSP-backed RSA, since another key type fails the cast, and a certificate
		/// without a private key throws below.
		/// </summary>
		public byte[] HashAndSign(byte[] data, X509Certificate2 cert)
		{
			RSACryptoServiceProvider prov = (RSACryptoServiceProvider)cert.PrivateKey;
			if (prov == null)
			{
				throw new Exception("Chiave privata non disponibile");
			}

			SHA256Managed shaM = new SHA256Managed();
			byte[] hashedData = shaM.ComputeHash(data);

			return prov.SignHash(hashedData, CryptoConfig.MapNameToOID("SHA256"));
		}

		/// <summary>
		/// Treats signedData as the original payload: hashes it with SHA-256 and returns whether
		/// the signature matches under the certificate's public key.
		/// </summary>
		public bool VerifyHash(X509Certificate2 cert, byte[] signedData, byte[] signature)
		{
			RSACryptoServiceProvider provider = null;
			provider = (RSACryptoServiceProvider)cert.PublicKey.Key;
			if (provider == null)
			{
				throw new Exception("Chiave privata non disponibile");
			}
			SHA256Managed shaM = new SHA256Managed();

			provider.VerifyData(signedData, CryptoConfig.MapNameToOID("SHA256"), signature);

			byte[] hashedData = shaM.ComputeHash(signedData);
			return provider.VerifyHash(hashedData, CryptoConfig.MapNameToOID("SHA256"), signature);
		}

		/// <summary>
		/// Gives the same kind of signature as HashAndSign but signs through a new provider opened
		/// on the certificate key's container. The conditional keeps the key slot, giving 1 for
		/// Exchange and 2 otherwise.
		/// </summary>
		public static byte[] Sign(byte[] text, X509Certificate2 cert)
		{
			RSACryptoServiceProvider provider = null;
			provider = (RSACryptoServiceProvider)cert.PrivateKey;
			if (provider == null)
			{
				throw new Exception("Chiave privata non disponibile");
			}

			RSACryptoServiceProvider signingProvider = new RSACryptoServiceProvider(new CspParameters
			{
				KeyContainerName = provider.CspKeyContainerInfo.KeyContainerName,
				KeyNumber = (provider.CspKeyContainerInfo.KeyNumber != KeyNumber.Exchange) ? 2 : 1
			});

			SHA256Managed shaM = new SHA256Managed();

			byte[] data = text;
			byte[] hashValue = shaM.ComputeHash(data);
			string Base64HashValue = Convert.ToBase64String(hashValue);

			return signingProvider.SignHash(hashValue, CryptoConfig.MapNameToOID("SHA256"));
		}

		/// <summary>
		/// Checks a signature over the UTF-8 bytes of a string, hashing with SHA-256 and verifying
		/// through a provider opened on the key container named in the public key's CSP
		/// information. Returns true only on a match.
		/// </summary>
		static bool VerifyDataIsSigned(string stringToVerify, byte[] signedString, X509Certificate2 cert)
		{
			var key = (RSACryptoServiceProvider)cert.PublicKey.Key;

			RSACryptoServiceProvider signingProvider = new RSACryptoServiceProvider(new CspParameters
			{
				KeyContainerName = key.CspKeyContainerInfo.KeyContainerName,
				KeyNumber = (key.CspKeyContainerInfo.KeyNumber != KeyNumber.Exchange) ? 2 : 1
			});

			SHA256Managed shaM = new SHA256Managed();
			UnicodeEncoding ByteConverter = new UnicodeEncoding();

			byte[] data = Encoding.UTF8.GetBytes(stringToVerify);
			byte[] hashValue = shaM.ComputeHash(data);
			string Base64HashValue = Convert.ToBase64String(hashValue);

			return signingProvider.VerifyHash(hashValue, CryptoConfig.MapNameToOID("SHA256"), signedString);
		}
		#endregion
	}
}
