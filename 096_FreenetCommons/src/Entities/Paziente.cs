/*
 * Holds sixteen strings, one required date, two optional dates and two Indirizzo references as a
 * mutable record. Each property reads or writes its field directly, with no format or length
 * checks on any value, including CodiceFiscale and EMail, so every such rule is left to callers.
 * The constructor sets nothing, so the strings and addresses are null until assigned.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class Paziente
	{
		private string id;

		private string cognome;

		private string nome;

		private string codiceFiscale;

		/// <summary>
		/// A plain DateTime: when never assigned it reads as DateTime.MinValue, so an age computed
		/// from it would come out at about two thousand years. Check for that value before using
		/// it.
		/// </summary>
		private DateTime dataNascita;

		private string sesso;

		/// <summary>
		/// Domicilio and Residenza are separate fields, but setters keep references, so assigning
		/// one Indirizzo to both makes them the same object, and editing one edits the other.
		/// </summary>
		private Indirizzo domicilio;

		/// <summary>
		/// Nullable, so null means no DataRevoca was given. Nothing ties it to DataSceltaMMG or to
		/// any other field.
		/// </summary>
		private DateTime? dataRevoca;

		private Indirizzo residenza;

		private string comuneNascita;

		private string provinciaNascita;

		private string aslAppartenenza;

		private string aslAssistenza;

		private string gruppoSanguigno;

		/// <summary>
		/// Rh is stored apart from GruppoSanguigno, and nothing keeps the two consistent or
		/// combines them.
		/// </summary>
		private string rh;

		private string telefono;

		private string cellulare;

		private string eMail;

		private DateTime? dataSceltaMMG;

		private string codiceFamiglia;

		private string codiceRegione;

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Cognome
		{
			get
			{
				return cognome;
			}
			set
			{
				cognome = value;
			}
		}

		public string Nome
		{
			get
			{
				return nome;
			}
			set
			{
				nome = value;
			}
		}

		public string CodiceFiscale
		{
			get
			{
				return codiceFiscale;
			}
			set
			{
				codiceFiscale = value;
			}
		}

		public DateTime DataNascita
		{
			get
			{
				return dataNascita;
			}
			set
			{
				dataNascita = value;
			}
		}

		public string Sesso
		{
			get
			{
				return sesso;
			}
			set
			{
				sesso = value;
			}
		}

		public Indirizzo Domicilio
		{
			get
			{
				return domicilio;
			}
			set
			{
				domicilio = value;
			}
		}

		public DateTime? DataRevoca
		{
			get
			{
				return dataRevoca;
			}
			set
			{
				dataRevoca = value;
			}
		}

		public Indirizzo Residenza
		{
			get
			{
				return residenza;
			}
			set
			{
				residenza = value;
			}
		}

		public string ComuneNascita
		{
			get
			{
				return comuneNascita;
			}
			set
			{
				comuneNascita = value;
			}
		}

		public string ProvinciaNascita
		{
			get
			{
				return provinciaNascita;
			}
			set
			{
				provinciaNascita = value;
			}
		}

		public string AslAppartenenza
		{
			get
			{
				return aslAppartenenza;
			}
			set
			{
				aslAppartenenza = value;
			}
		}

		public string AslAssistenza
		{
			get
			{
				return aslAssistenza;
			}
			set
			{
				aslAssistenza = value;
			}
		}

		public string GruppoSanguigno
		{
			get
			{
				return gruppoSanguigno;
			}
			set
			{
				gruppoSanguigno = value;
			}
		}

		public string Rh
		{
			get
			{
				return rh;
			}
			set
			{
				rh = value;
			}
		}

		public string Telefono
		{
			get
			{
				return telefono;
			}
			set
			{
				telefono = value;
			}
		}

		public string Cellulare
		{
			get
			{
				return cellulare;
			}
			set
			{
				cellulare = value;
			}
		}

		public string EMail
		{
			get
			{
				return eMail;
			}
			set
			{
				eMail = value;
			}
		}

		public DateTime? DataSceltaMMG
		{
			get
			{
				return dataSceltaMMG;
			}
			set
			{
				dataSceltaMMG = value;
			}
		}

		public string CodiceFamiglia
		{
			get
			{
				return codiceFamiglia;
			}
			set
			{
				codiceFamiglia = value;
			}
		}

		public string CodiceRegione
		{
			get
			{
				return codiceRegione;
			}
			set
			{
				codiceRegione = value;
			}
		}

		public Paziente()
		{
		}
	}
}
