using System;

namespace Eu.Teltaza.BrisaRex
	{
	/// <summary>
	/// Rappresenta un identificativo per il paziente
	/// </summary>
	[Serializable]
	public class PatientIdentifier
		{
		public PatientIdentifier()
			{
			// Created here so AuthorityDomainId works on a fresh instance without extra setup.
			this.IDAssigningAuthority = new AssigningAuthority();
			}

		private string _id;
		/// <summary>
		/// ID dell'identificativo
		/// </summary>
		public string ID { get { return _id; } set { _id = value; } }

		private AssigningAuthority _idAssigningAuthority;
		/// <summary>
		/// "Authority" di assegnazione dell'ID
		/// </summary>
		public AssigningAuthority IDAssigningAuthority { get { return _idAssigningAuthority; } set { _idAssigningAuthority = value; } }

		private string _idTypeCode;
		/// <summary>
		/// Tipo di codice dell'ID
		/// </summary>
		public string IDTypeCode { get { return _idTypeCode; } set { _idTypeCode = value; } }

		/// <summary>
		/// Both validity dates are nullable; null means no bound was given, and nothing here checks
		/// that EffectiveDate is before ExpirationDate.
		/// </summary>
		private DateTime? _effectiveDate;
		/// <summary>
		/// Data di inizio validità
		/// </summary>
		public DateTime? EffectiveDate { get { return _effectiveDate; } set { _effectiveDate = value; } }

		private DateTime? _expirationDate;
		/// <summary>
		/// Data di fine validità
		/// </summary>
		public DateTime? ExpirationDate { get { return _expirationDate; } set { _expirationDate = value; } }

		/// <summary>
		/// Sinonimo di IDAssigningAuthority.UniversalID.
		/// Utilizzato per semplicità.
		/// </summary>
		public string AuthorityDomainId {
			// AuthorityDomainId reads and writes IDAssigningAuthority.UniversalID directly; if
			// IDAssigningAuthority was set to null, both get and set throw NullReferenceException.
			get { return IDAssigningAuthority.UniversalID; }
			set {
				IDAssigningAuthority.UniversalID = value;
				}
			}

		/// <summary>
		/// Imposta l'ID dell'identificativo.
		/// </summary>
		public void setId(string value) {
			ID = value;
			}
		/// <summary>
		/// getId and setId are plain aliases of the ID property and add no rule of their own.
		/// </summary>
		public string getId() {
			return ID;
			}

		}
	}
