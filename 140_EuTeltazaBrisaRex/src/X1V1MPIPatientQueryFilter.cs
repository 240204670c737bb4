using System;

namespace Eu.Teltaza.BrisaRex
{
	/// <summary>
	/// Oggetto utilizzato come filtro per la ricerca del paziente.
	/// 
	/// Non impostando nessun valore, verrà cercato tutto il mpi.
	/// Impostando un valore di <code>MPIPatientId</code>, la ricerca farà un match esatto e restituirà il paziente.
	/// Impostando uno o più degli altri parametri, verranno recuperati tutti i pazienti presenti sul mpi che presentano nella propria anagrafica gli stessi campi settati.
	/// </summary>
	[Serializable]
	public class X1V1MPIPatientQueryFilter : IDisposable, IX1V1PatientBase
		{
		/// <summary>
		/// Dispose does nothing, so a using block around this filter releases no resources.
		/// </summary>
		public X1V1MPIPatientQueryFilter() : base() {
			// The constructor always creates an empty AdditionalPatientIdentifier, so callers can
			// set its fields without a null check; assigning null through the property removes
			// that guarantee.
			this.AdditionalPatientIdentifier = new PatientIdentifier();
			}

		#region IDisposable Members

		/// <summary>
		/// Libera memoria.
		/// </summary>
		public void Dispose() {
			}

		#endregion

		/// <summary>
		/// Null means no exact-match search on the MPI id; with every field left null the filter
		/// matches the whole index.
		/// </summary>
		private long? _mpiPatientId;
		/// <summary>
		/// Identificativo del paziente nell'MPI
		/// </summary>
		public long? MPIPatientId { get { return _mpiPatientId; } set { _mpiPatientId = value; } }

		private string _familyName;
		/// <summary>
		/// Cognome
		/// </summary>
		public string FamilyName { get { return _familyName; } set { _familyName = value; } }

		private string _givenName;
		/// <summary>
		/// Nome
		/// </summary>
		public string GivenName { get { return _givenName; } set { _givenName = value; } }

		/// <summary>
		/// Null, not DateTime.MinValue, marks the birth date as unset, so only an explicit value
		/// narrows the search.
		/// </summary>
		private DateTime? _birtDate;
		/// <summary>
		/// Data di nascita
		/// </summary>
		public DateTime? BirthDate { get { return _birtDate; } set { _birtDate = value; } }

		private string _gender;
		/// <summary>
		/// Sesso
		/// </summary>
		public string Gender { get { return _gender; } set { _gender = value; } }

		private string _citizenship;
		/// <summary>
		/// Cittadinanza
		/// </summary>
		public string Citizenship { get { return _citizenship; } set { _citizenship = value; } }

		private PatientIdentifier _additionalPatientIdentifier;
		/// <summary>
		/// Identificativo aggiuntivo
		/// </summary>
		public PatientIdentifier AdditionalPatientIdentifier { get { return _additionalPatientIdentifier; } set { _additionalPatientIdentifier = value; } }

		}
	}
