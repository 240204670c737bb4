using System;

namespace Eu.Teltaza.X1V1Gateway
{
	#region ========================= class WebServiceConfig =========================
	/// <summary>
	/// Wrapper side-client per poter configurare un endpoint alla base Query and Retrieve
	/// </summary>
	public class WebServiceConfig
	{
		#region ___ Generic properties ___
		public SoapVersion Version;
		public string WSUrl;
		public int SendTimeout;

		public string SecurityUrl;
		public SoapVersion SecurityVersion;
		public int SecurityTimeout;

		public X1V1SecurityToken SecurityToken
		{
			get
			{
				return securityToken;
			}
			set
			{
				securityToken = value;
			}
		}
		internal bool UseSecurityFlag
		{
			// Security is on exactly when a token is set; there is no separate switch.
			get { return SecurityToken != null; }
		}
		internal X1V1SecurityToken securityToken = null;
		#endregion // Generic properties

		
		#region ___ Constructors ___
		/// <summary>
		/// Both timeouts default to 60000. PatientManager_ServiceTimeout keeps its own field
		/// default of 10000.
		/// </summary>
		public WebServiceConfig()
		{
			SendTimeout = 60000;
			SecurityTimeout = 60000;

			// New configurations use X1V1 first, then the local database, until the caller changes
			// the strategy. The required-fields object starts non-null. MPIManager_Endpoint is not
			// created here and stays null until assigned.
			PatientManager_CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1ThenLocalDatabase;
			MPIManager_RequiredFields = new X1V1PatientRequiredFlags();
		}
		#endregion // Constructors

		#region ... PatientManager ...
		public string PatientManager_ServiceEndPoint
		{ get; set; }

		/// <summary>
		/// SqlServer Connection String
		/// </summary>
		public string PatientManager_DictionariesConnectionString
		{ get; set; }

		public string PatientManager_LocalDbConnectionString;
		public string PatientManager_User;
		public string PatientManager_Source;
		public int PatientManager_ServiceTimeout = 10000;

		// Obbligatori
		public string PatientManager_IiaActorCode
		{ get; set; }
		public string PatientManager_AslSenderCode
		{ get; set; }
		public PatientManager_AccessStrategy PatientManager_CurrentAccessStrategy
		{ get; set; }
		#endregion // ... PatientManager ...

		#region ... MPIManager ...
		/// <summary>
		/// E` campo MSH-4 di un messaggio IHE HL7V2.5 MSH corretto. Viene inserito
		/// la valore passato e vengono messi al suo interno <MPIManager_MPINamespaceID>&<MPIManager_MPIUniversalID>&<Internal>
		/// 
		/// Esempio 08.1&12.3.4.99&Internal
		/// </summary>
		public string MPIManager_SendingFacility
		{ get; set; }

		/// <summary>
		/// Configurazione dell'endpoint su cui chiedere le liste.
		/// Necessario per accedere al WebService.
		/// </summary>
		public EndpointConfiguration MPIManager_Endpoint
		{ get; set; }

		/// <summary>
		/// 
		/// Configurazione delle Required Fields
		/// 
		/// </summary>
		public X1V1PatientRequiredFlags MPIManager_RequiredFields
		{ get; set; }

		public string MPIManager_MPINamespaceID
		{ get; set; }
		public string MPIManager_MPIUniversalID
		{ get; set; }
		#endregion // ... MPIManager ...

	}
	#endregion // WebServiceConfig
}
