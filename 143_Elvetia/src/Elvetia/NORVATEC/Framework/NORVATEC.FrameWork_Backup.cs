/*
 * Builds prescription summaries from processed queue rows, turns service names into
 * ApplicationService values, reads details out of prescription XML, and stores user preferences in
 * a binary file. GetApplicationService decodes the service text. CreateRemainderFromQueueRow then
 * uses that service and the row status to decide which row fields fill the summary's number and
 * description. isFasciaC and getTitolare each parse the PublImpegnativa XML with XPath.
 * NorvatecPreferences is loaded once through Current by deserializing its file through the
 * typeconvertor binder. That binder rejects any type it resolves outside the executing assembly,
 * and built-in defaults are used when the file is absent or unreadable.
 */
namespace Elvetia.NORVATEC.Framework
{
	using Beans;
	using Beans.Commons;
	using static Eu.Teltaza.MilleCommons.Beans.PrescriptionStatusExtensionMethods;
	using Elvetia.NORVATEC.BusinessLogic;
	using Elvetia.NORVATEC.Contract;
	using Utility;
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Xml;

	public class StaticApi
	{
		public static readonly string PRIDADEX_URL = "https://api.booking.example/api";

		/// <summary>
		/// Copies the identity, status and dataset fields from the row, then sets NRE and
		/// Descrizione according to the service and the status. DataExt is decoded into parameters
		/// once, and those are read for DispReg, PublImpegnativa, the error code and
		/// TipoImpegnativa.
		/// </summary>
		public static PrescriptionSummary CreateRemainderFromQueueRow(QueueRow prescrDone, ApplicationService applicationService)
		{
			var res = new PrescriptionSummary();
			res.prescrDone = prescrDone;
			var param = prescrDone.DataExt.DecodeParameters();
			res.base64Promemoria = string.Empty;
			res.IdPrescrizione = prescrDone.PrescriptionId;
			res.Id = prescrDone.Id;
			res.DisposizioniRegionali = param.GetParameter("DispReg");
			res.Status = (int)prescrDone.Status;
			res.StatusDescr = prescrDone.Status.Decode();
			res.DatasetVersion = prescrDone.DataSetVersion;
			res.DataInserimento = prescrDone.DateUpd;
			res.PublImpegnativa = param.GetParameter("PublImpegnativa");

			// title stays empty for any service other than SATPE and SAASPE, such as MG, which
			// lets the Error check below fill Descrizione from Info.
			string title = string.Empty;

			if (applicationService == ApplicationService.SATPE)
			{
				title = "Prescrizione processata con successo";

				res.Descrizione = prescrDone.Info;
				// Versions beginning with "2." carry separate IUP, NRE, NRBE and PIN values, and
				// each is copied only when non-empty. Any other version puts the Iup value into
				// NRE instead.
				if (res.DatasetVersion.StartsWith("2."))
				{
					if (!string.IsNullOrEmpty(prescrDone.Iup))
						res.CodiceIdentificativo = prescrDone.Iup;
					if (!string.IsNullOrEmpty(prescrDone.Nre))
						res.NRE = prescrDone.Nre;
					if (!string.IsNullOrEmpty(prescrDone.Nrbe))
						res.NRBE = prescrDone.Nrbe;
					if (!string.IsNullOrEmpty(prescrDone.PinNrbe))
						res.PinNRBE = prescrDone.PinNrbe;
				}
				else
				{
					if (!string.IsNullOrEmpty(prescrDone.Iup))
						res.NRE = prescrDone.Iup;
				}
			}
			else if (applicationService == ApplicationService.SAASPE)	//SAA
			{
				title = "Prescrizione cancellata con successo";
				if (!string.IsNullOrEmpty(prescrDone.Iup))
					res.NRE = prescrDone.Iup;
				// For SAASPE the description comes from Note, not Info.
				res.Descrizione = prescrDone.Note;
			}

			// Error rows get Info here only when no service branch ran. For SATPE Info is already
			// set, and for SAASPE Note is kept.
			if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Error && string.IsNullOrEmpty(title))
				res.Descrizione = prescrDone.Info;

			// An OK row gets the fixed title only when nothing else filled Descrizione and an NRE
			// exists. For example, SAASPE with Iup "X" and an empty Note ends up with the
			// cancellation title.
			if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.OK && string.IsNullOrEmpty(res.Descrizione) && !string.IsNullOrEmpty(res.NRE))
				res.Descrizione = title;
			else if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.BILLET_DELETE_ERROR || prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Warning)
			{
				if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Warning)
					res.Descrizione = prescrDone.Info;
				if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.BILLET_DELETE_ERROR)
					res.ErrorCode = int.Parse(param.GetParameter("asyncQueueManagementChoiceType"));
			}
			else if (prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Generated || prescrDone.Status == Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Unknown)
				res.Descrizione = prescrDone.Info;

			// True only when TipoImpegnativa is present, not null and equal to "TER" ignoring
			// case, so "ter" also gives true.
			res.IsTherapy = (param.ContainsKey("TipoImpegnativa") && param["TipoImpegnativa"] != null ? param["TipoImpegnativa"].Value.ToUpper().Equals("TER") : false);
			return res;
		}

		/// <summary>
		///		Notifica a Millewin le informazioni su IUP e NRE
		/// </summary>
		/// <param name="idPaziente">Identificativo del paziente assunto da Millewin</param>
		/// <param name="idImpegnativa">Identificativo dell'impegnativa assunto da Millewin</param>
		/// <param name="iup">Valore dell'Iup associato all'impegnativa</param>
		/// <param name="nre">Valore dell'Nre associato all'impegnativa</param>
		/// <param name="dataManager">Istanza per l'accesso al database di Millewin</param>
		public static void PushIupMW(string idPaziente, string idImpegnativa, string iup, string nre, MillewinDataManager dataManager)
		{
			// Both ids pass through ConvertToHexIfNeeded with widths 22 and 7 before being written
			// together with the IUP and NRE. Any exception goes back to the caller.
			try
			{
				// Determina se i parametri sono convertibili in esadecimale
				idPaziente = Utility.Tools.ConvertToHexIfNeeded(idPaziente, 22);
				idImpegnativa = Utility.Tools.ConvertToHexIfNeeded(idImpegnativa, 7);
				dataManager.Base.InserisciIupNre(idPaziente, idImpegnativa, iup, nre);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static ApplicationService GetApplicationService(string applicationServiceString)
		{
			// Matching is exact and case-sensitive. Any other text, including null, "MG" or
			// "satpe", falls back to SATPE.
			switch (applicationServiceString)
			{
				case "SATPE":
					return ApplicationService.SATPE;
				case "SAASPE":
					return ApplicationService.SAASPE;
				default:
					return ApplicationService.SATPE;
			}
		}

		/// <summary>
		/// Returns true when the first farmaco_fascia node reads "C". Otherwise the answer comes
		/// from ConcessoSsn, true only when it is "false" in any case. XML errors are swallowed so
		/// that the parameter check still runs.
		/// </summary>
		public static bool isFasciaC(string publImpegnativa, string parameters)
		{
			bool res = false;
			string fasciaC = string.Empty;
			// The substring test skips parsing when the tag cannot be present.
			if (publImpegnativa.Contains("farmaco_fascia"))
			{
				try
				{
					XmlReader reader = XmlReader.Create(new StringReader(publImpegnativa));
					XmlDocument doc = new XmlDocument();
					doc.Load(reader);

					// Only the first match is read. A fascia other than C does not return false
					// but falls through to the parameter check.
					var xmlNodes = doc.SelectNodes("//Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO/farmaco_fascia");
					if (xmlNodes.Count > 0)
						fasciaC = xmlNodes.Item(0).InnerText;

					if (fasciaC == "C")
						return true;
				}
				catch (Exception)
				{
				}
			}

			var param = parameters.DecodeParameters();
			if (param != null)
			{
				return param.GetParameter("ConcessoSsn").ToLower() == "false";
			}
			// Reached only when decoding returns null.
			return res;
		}

		/// <summary>
		/// Reads the MMG person under the first patient: cf gets codice_fiscale, and nome gets
		/// nome_persona followed by a space and cognome. A surname without a first name therefore
		/// yields a name with a leading space. Parse errors propagate to the caller.
		/// </summary>
		public static void  getTitolare(string publImpegnativa, out string cf, out string nome)
		{
			try
			{
				cf = string.Empty;
				nome = string.Empty;
				XmlReader reader = XmlReader.Create(new StringReader(publImpegnativa));
				XmlDocument doc = new XmlDocument();
				doc.Load(reader);

				var xmlNodes = doc.SelectNodes("//Elenco_pazienti/PAZIENTE/MMG/PERSONA/codice_fiscale");
				cf = string.Empty;
				if (xmlNodes.Count > 0)
					cf = xmlNodes.Item(0).InnerText;

				nome = string.Empty;
				xmlNodes = doc.SelectNodes("//Elenco_pazienti/PAZIENTE/MMG/PERSONA/nome_persona");
				if (xmlNodes.Count > 0)
					nome = xmlNodes.Item(0).InnerText;
				xmlNodes = doc.SelectNodes("//Elenco_pazienti/PAZIENTE/MMG/PERSONA/cognome");
				if (xmlNodes.Count > 0)
					nome += " " + xmlNodes.Item(0).InnerText;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}

	/// <summary>
	/// Binder that DeserializeObjectFromFile attaches, so every type named in the stream passes
	/// BindToType.
	/// </summary>
	internal sealed class typeconvertor : System.Runtime.Serialization.SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			Type result = null;
			// A stored assembly name beginning with "NORVATEC.Framework," is redirected to the
			// executing assembly, so files written by that assembly name still bind to the types
			// defined here.
			if (assemblyName.StartsWith("NORVATEC.Framework,"))
			{
				assemblyName = Assembly.GetExecutingAssembly().FullName;
			}
			// Type.GetType returns null for an unresolved name. IsLocalType rejects null, so an
			// unknown type throws SerializationException instead of binding.
			result = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			if (!IsLocalType(result))
				throw new SerializationException(String.Format("Type not allowed: {0}", typeName));
			return result;
		}

		/// <summary>
		/// Accepts a type only if it, its element type and every generic argument belong to the
		/// executing assembly. List&lt;NorvatecPreferences&gt; fails, because List itself comes
		/// from the core library.
		/// </summary>
		private static bool IsLocalType(Type type)
		{
			if (type == null)
				return false;
			// Arrays, pointers and by-ref types are judged by their element type, so a
			// NorvatecPreferences[] passes and a string[] does not.
			if (type.HasElementType)
				return IsLocalType(type.GetElementType());
			if (type.Assembly != Assembly.GetExecutingAssembly())
				return false;
			if (type.IsGenericType)
			{
				foreach (Type argument in type.GetGenericArguments())
				{
					if (!IsLocalType(argument))
						return false;
				}
			}
			return true;
		}
	}

	[Serializable(), global::System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class NorvatecPreferences
	{
		private static readonly object SyncObj = new object();
		private static NorvatecPreferences _current;
		/// <summary>
		/// The outer null check avoids the lock once loaded, and the inner one stops two first
		/// callers from both loading.
		/// </summary>
		public static NorvatecPreferences Current
		{
			get
			{
				if (_current == null)
				{
					lock (SyncObj)
					{
						if (_current == null)
						{
							_current = LoadPreferences();
						}
					}
				}
				return _current;
			}
		}

		public bool StampaDiretta { get; set; }
		public bool PreviewStampaDiretta { get; set; }
		public bool NascondiStampate { get; set; }
		public bool InvioDirettoPrescrizioniDellaSegretaria { get; set; }
		public bool MinimizzaDuranteInvio { get; set; }
		public bool VisualizzaSoloOdierne { get; set; }
		public bool NoPrintSecretaryDematPrescriptions { get; set; }
		public bool PrintDematPrescriptionsDuring { get; set; }
		public bool PrintDematPrescriptionsAfter { get; set; }
		public bool CheckPending { get; set; }
		public bool MillewinLinkedMode { get; set; }

		/// <summary>
		/// Instances come only from CreateDefault or from deserialization.
		/// </summary>
		private NorvatecPreferences()
		{
		}

		/// <summary>
		/// Writes to NorvatecPreferences.bin in ClientHelper's current directory, and any failure
		/// is silently ignored.
		/// </summary>
		public void Save()
		{
			try
			{
				ClientHelper.SerializeObjectToFile(this, Path.Combine(ClientHelper.GetCurrentDirectory(), "NorvatecPreferences.bin"));
			}
			catch
			{ }
		}

		/// <summary>
		/// Any read, binder or cast failure is swallowed and replaced by defaults, which are not
		/// written back to disk.
		/// </summary>
		public static NorvatecPreferences LoadPreferences()
		{
			try
			{
				String filepath = Path.Combine(ClientHelper.GetCurrentDirectory(), "NorvatecPreferences.bin");
				if (File.Exists(filepath))
					return (NorvatecPreferences)DeserializeObjectFromFile(filepath);
			}
			catch
			{ }

			return CreateDefault();
		}

		/// <summary>
		/// Opens the file read-only and closes it after one Deserialize call. The typeconvertor
		/// binder limits which types may come back.
		/// </summary>
		public static object DeserializeObjectFromFile(string filePath)
		{
			object s = null;
			using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				s = new BinaryFormatter() { Binder = new typeconvertor() }.Deserialize(fs);
			}
			return s;
		}

		private static NorvatecPreferences CreateDefault()
		{
			return new NorvatecPreferences()
			{
				StampaDiretta = true,
				PreviewStampaDiretta = false,
				NascondiStampate = true,
				InvioDirettoPrescrizioniDellaSegretaria = false,
				MinimizzaDuranteInvio = true,
				VisualizzaSoloOdierne = true,
				NoPrintSecretaryDematPrescriptions = false,
				PrintDematPrescriptionsDuring = false,
				PrintDematPrescriptionsAfter = true,
				CheckPending = false,
				MillewinLinkedMode = false
			};
		}
	}

	/// <summary>
	/// MG has no string mapping in GetApplicationService and no branch of its own in
	/// CreateRemainderFromQueueRow.
	/// </summary>
	public enum ApplicationService
	{
		SATPE,
		SAASPE,
		MG,
	}
}
