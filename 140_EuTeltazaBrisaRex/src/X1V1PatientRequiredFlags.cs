using System;

namespace Eu.Teltaza.BrisaRex
	{
	/// <summary>
	/// Classe che identifica i campi del paziente che devono essere restituiti o inviati con l'operazione richiesta.
	/// </summary>
	[Serializable]
	public class X1V1PatientRequiredFlags
		{
		/// <summary>
		/// Costruttore della classe
		/// </summary>
		public X1V1PatientRequiredFlags() : base() {
			}

		/// <summary>
		/// Every flag starts false, so a new instance asks for no patient fields; each field has to
		/// be switched on explicitly to be returned or sent.
		/// </summary>
		private bool _familyName;
		/// <summary>
		/// Cognome
		/// </summary>
		public bool FamilyName { get { return _familyName; } set { _familyName = value; } }

		private bool _givenName;
		/// <summary>
		/// Nome
		/// </summary>
		public bool GivenName { get { return _givenName; } set { _givenName = value; } }

		private bool _birtDate;
		/// <summary>
		/// Data di nascita
		/// </summary>
		public bool BirthDate { get { return _birtDate; } set { _birtDate = value; } }

		private bool _gender;
		/// <summary>
		/// Sesso
		/// </summary>
		public bool Gender { get { return _gender; } set { _gender = value; } }
		
		/// <summary>
		/// The two phone flags are independent, so asking for PhoneNumber2 does not turn on
		/// PhoneNumber1.
		/// </summary>
		private bool _phoneNumber1;
		/// <summary>
		/// Numero di telefono 1
		/// </summary>
		public bool PhoneNumber1 { get { return _phoneNumber1; } set { _phoneNumber1 = value; } }
		
		private bool _phoneNumber2;
		/// <summary>
		/// Numero di telefono 2
		/// </summary>
		public bool PhoneNumber2 { get { return _phoneNumber2; } set { _phoneNumber2 = value; } }

		private bool _ethnicGroup;
		/// <summary>
		/// Gruppo etnico
		/// </summary>
		public bool EthnicGroup { get { return _ethnicGroup; } set { _ethnicGroup = value; } }

		private bool _citizenship;
		/// <summary>
		/// Cittadinanza
		/// </summary>
		public bool Citizenship { get { return _citizenship; } set { _citizenship = value; } }

		/// <summary>
		/// DeathTime and DeathIndicator are separate flags, and setting one does not set the other.
		/// </summary>
		private bool _deathTime;
		/// <summary>
		/// Orario di morte
		/// </summary>
		public bool DeathTime { get { return _deathTime; } set { _deathTime = value; } }
		
		private bool _deathIndicator;
		/// <summary>
		/// Indicazione di morte
		/// </summary>
		public bool DeathIndicator { get { return _deathIndicator; } set { _deathIndicator = value; } }
		} 
	}
