using PridaLix.ServiceConnector;
using System;
using System.Security.Cryptography;
using System.Text;

namespace PridaLix
{
	/// <summary>
	/// Classe contente le informazioni di inserimento all'interno dell'Assertion del token SAML.
	/// Il suo generico compito è quello di contenere tutti i dati di accesso per l'utilizzo del
	/// sistema della Regione Telbelia.
	/// </summary>
	public class AssertionAttributes
	{
		/// <summary>
		/// Codice che indica il software che richiede l'accesso.
		/// </summary>
		public const string AppName = "Millewin";

		/// <summary>
		/// Nome della casa produttrice del software per cui si richiede l'accesso.
		/// </summary>
		public const string AppVendor = "EXAMPLE VENDOR SPA";

		/// <summary>
		/// Versione del software della casa di produzione per cui si richiede l'accesso.
		/// </summary>
		public const string AppVersion = "13.39";

		/// <summary>
		/// Data ed ora di 'attivazione' del token che indica la validità temporale dello 
		/// stesso.
		/// </summary>
		public string Created;

		/// <summary>
		/// Generico campo di <i>salt</i> per l'aggiunta di caratteri di confusione sull'hash 
		/// generato nel campo <see cref="AppDigest"/>.
		/// </summary>
		public string Nonce;

		/// <summary>
		/// Hash criptato utilizzando l'algoritmo <b>SHA-1</b> e rappresentazione della stringa base 64 
		/// dello stesso indicante una sorta di <i>"CHIAVE"</i> di verifica.
		/// </summary>
		public readonly string AppDigest;

		/// <summary>
		/// Codice numerico stabilito dalla Regione Telbelia che identifica l'operatore che sta 
		/// richiedendo l'accesso.
		/// </summary>
		public readonly string OperatorId;
		/// <summary>
		/// Ruolo che ha l'operatore all'interno del sistema della Regione Telbelia.
		/// </summary>
		public readonly string Role;

		/// <summary>
		/// Codice numerico stabilito dalla Regione Telbelia che identifica la struttura di
		/// appartenenza dell'operatore richiedente quanto definito nel campo 
		/// <see cref="OperatorId"/>.
		/// </summary>
		public readonly string OrganizationId;
		/// <summary>
		/// Descrizione testuale della struttura definita nel campo <see cref="OrganizationId"/>.
		/// </summary>
		public readonly string OrganizationName;

		/// <summary>
		/// Codice che identifica l'ambiente di lavoro dove viene eseguito l'accesso.
		/// </summary>
		public const string EnvirnmentLocality = "Studio Medico";

		/// <summary>
		/// Codice che identifica il motivo per il quale viene eseguito l'accesso.
		/// </summary>
		public readonly string PurposeOfUse;

		/// <summary>
		/// Codice che identifica il paziente verso cui ha lo scopo di lavorare l'operatore 
		/// che sta eseguendo l'accesso.
		/// </summary>
		public readonly string PatientId;

		/// <summary>
		/// Codice che identifica il tipo di operazione che viene eseguita dall'accesso eseguito.
		/// </summary>
		public readonly string ResourceAction;
		/// <summary>
		/// Codice che indica se l'utilizzatore del sistema ha o non ha il permesso per 
		/// poter accedere alle risorse dello stesso.
		/// </summary>
		public readonly string Permission;

		/// <summary>
		/// Codice che indica l'ambito medico nel quale viene eseguito l'accesso.
		/// </summary>
		public readonly string TypeOfCare;

		/// <summary>
		/// Tipologia dell'oggetto che sarà ritornato dal sistema a seguito della chiamata di lettura.
		/// </summary>
		public readonly string ResourceType;

		/// <summary>
		/// Codice che indica il tipo di richiesta che viene inviata al segmento del sistema 
		/// che risponderà al chiamante con i dati.
		/// </summary>
		public readonly bool? ConfidentialityCode;

		/// <summary>
		/// Contiene l'informazione circa i consensi riguardo la gestione dei dati personali
		/// relativi all'accesso che viene eseguito.
		/// </summary>
		public readonly bool? Consent;

		/// <summary>
		/// Costruttore della classe <see cref="AssertionAttributes"/>.
		/// </summary>
		/// <param name="operatorId">Codice dell'operatore che stà eseguendo l'accesso.</param>
		/// <param name="role">Ruolo dell'operatore</param>
		/// <param name="organizationId">Codice della struttura di appartenenza dell'operatore.</param>
		/// <param name="patientId">Codice del paziente su cui si eseguirà l'accesso.</param>
		/// <param name="resourceAction">Codice che indica il tipo di operazione che viene eseguita sui
		/// dati letti dal sistema della Regione Telbelia.</param>
		/// <param name="purposeOfUse">Motivo per cui si richiede l'accesso.</param>
		/// <param name="typeOfCare">Ambito medico a cui si riferiscono i dati trasmessi
		/// in <b>resourceType</b></param>
		/// <param name="resourceType">Tipologia dell'oggetto che sarà ritornato dal sistema a seguito
		/// della chiamata di lettura.</param>
		/// <param name="oscuramentoFse">Riferimento della politica di oscuramento.</param>
		/// <param name="consensoAlimentazione">General Authorization to Upload Content to FSE.</param>
		/// <param name="permission">Validità della perea dell'utilizzatore del sistema ad accedere
		/// alle risorse dello stesso.</param>
		public AssertionAttributes(string operatorId, string role, string organizationId, string patientId, enResourceAction resourceAction, 
									string purposeOfUse, string typeOfCare, string resourceType, bool? oscuramentoFse = null, bool? consensoAlimentazione = null, string permission = null)
		{
			// The timestamp is taken in UTC, shifted by one hour and labelled "+01" whatever the
			// local zone, e.g. 10:00 UTC becomes "2024-...T11:00:00+01".
			DateTime temp = DateTime.Now;

			temp = temp.ToUniversalTime();
			temp = temp.AddHours(1);

			// Created and Nonce must be assigned before GenerateDigest runs, because the digest
			// reads both fields; moving this line or the next below the digest call would hash
			// null values.
			Created = temp.ToString("yyyy-MM-ddTHH:mm:ss+01");
			// Takes the first 20 of the 32 hex characters of a new GUID with dashes removed,
			// giving a fresh value for every instance.
			Nonce = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
			AppDigest = GenerateDigest();
			OperatorId = operatorId;
			Role = role;
			OrganizationId = organizationId;
			// Must follow the OrganizationId assignment, since GetOrganizationName switches on
			// that field; called earlier it would always return the empty string.
			OrganizationName = GetOrganizationName();
			PatientId = patientId;
			ResourceAction = GetResourceAction(resourceAction);
			PurposeOfUse = purposeOfUse;
			TypeOfCare = typeOfCare;
			ResourceType = resourceType;
			ConfidentialityCode = oscuramentoFse;
			Consent = consensoAlimentazione;
            Permission = permission;
		}

		/// <summary>
		/// Restituisce il valore da inserire all'interno del campo <see cref="ResourceAction"/>
		/// in formato testuale. 
		/// </summary>
		/// <param name="resourceAction">Codice del tipo di operazione da inserire all'interno del campo.</param>
		/// <returns>La stringa rappresentate il tipo di operazione</returns>
		private static string GetResourceAction(enResourceAction resourceAction)
		{
			// Maps the operation to a single CRUD letter: insert C, read R, update U, cancel D.
			switch (resourceAction)
			{
				case enResourceAction.Inserimento:
					return "C";
				case enResourceAction.Lettura:
					return "R";
				case enResourceAction.Aggiornamento:
					return "U";
				case enResourceAction.Annullo:
					return "D";
			}
			// Any enum value not listed above yields an empty string rather than an exception.
			return "";
		}

		/// <summary>
		/// Metodo che costruisce il digest dell'assertion.
		/// </summary>
		/// <returns>L'hash generato</returns>
		private string GenerateDigest()
		{
			// Concatenates nonce, timestamp and a fixed secret with no separator, in that order;
			// the receiving side must rebuild the same string to match the hash.
			string value = String.Format("{0}{1}{2}", Nonce, Created, "YOUR_APP_SECRET");

			using (SHA1Managed sha = new SHA1Managed())
			{
				// The UTF-8 bytes are hashed with SHA-1 and the 20-byte result is encoded as a
				// 28-character Base64 string.
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
			}
		}

		/// <summary>
		/// Questo metodo torna il nome associato all'id della struttura
		/// </summary>
		private string GetOrganizationName()
		{
			// Only these six codes are recognised; any other code, or null, gives an empty
			// organization name.
			switch (OrganizationId)
			{
				case "160106":
					return "ASL BR";
				case "160112":
					return "ASL TA";
				case "160113":
					return "ASL BT";
				case "160114":
					return "ASL BA";
				case "160115":
					return "ASL FG";
				case "160116":
					return "ASL LE";
			}

			return "";
		}
	}
}
