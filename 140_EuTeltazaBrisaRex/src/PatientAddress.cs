using System;
using System.Xml.Serialization;

namespace Eu.Teltaza.BrisaRex
	{
	/// <summary>
	/// Rappresenta l'indirizzo di un paziente
	/// </summary>
	[Serializable]
	public class PatientAddress
		{
		/// <summary>
		/// The constructor is internal, so only this assembly creates addresses, which keeps
		/// AddressType and HasValue under its control.
		/// </summary>
		internal PatientAddress() {
			}

		private string _streetAddress;
		/// <summary>
		/// Indirizzo
		/// </summary>
		public string StreetAddress {
			get {
				return this._streetAddress;
				}
			set {
				this._streetAddress = value;
				}
			}

		private string _city;
		/// <summary>
		/// Città
		/// </summary>
		public string City {
			get {
				return this._city;
				}
			set {
				this._city = value;
				}
			}

		private string _province;
		/// <summary>
		/// Provincia
		/// </summary>
		public string Province {
			get {
				return this._province;
				}
			set {
				this._province = value;
				}
			}

		private string _zipCode;
		/// <summary>
		/// Cap
		/// </summary>
		public string ZipCode {
			get {
				return this._zipCode;
				}
			set {
				this._zipCode = value;
				}
			}

		private string _country;
		/// <summary>
		/// State/Country
		/// </summary>
		public string Country {
			get {
				return this._country;
				}
			set {
				this._country = value;
				}
			}

		private string _code;
		/// <summary>
		/// Codice provincia
		/// </summary>
		public string Code {
			get {
				return this._code;
				}
			set {
				this._code = value;
				}
			}

		/// <summary>
		/// AddressType is internal, so XmlSerializer, which handles only public members, leaves it
		/// out of serialized output.
		/// </summary>
		private string _addressType;
		/// <summary>
		/// Tipo di indirizzo
		/// </summary>
		internal string AddressType {
			get {
				return this._addressType;
				}
			set {
				this._addressType = value;
				}
			}

		/// <summary>
		/// Indica se l'oggetto deve essere inviato in un messaggio HL7
		/// </summary>
		internal bool HasValue {
			get {
				// Concatenation treats null as empty, so the address is sent only if at least one
				// visible field has text; a whitespace-only value still counts. AddressType is
				// left out, so a type alone does not make HasValue true.
				return !string.IsNullOrEmpty(StreetAddress + City + Province + ZipCode + Country + Code);
				}
			}
		}
	}
