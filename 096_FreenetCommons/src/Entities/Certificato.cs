/*
 * Holds a CertificatoDati, two Indirizzo references, a string and a CertificatoMalattia as one
 * mutable object. Each property passes its field straight through, and the Indirizzo and string
 * fields stay null until assigned.
 */
namespace Freenet.Commons.Entities
{
	public class Certificato
	{
		private CertificatoDati dati;

		private Indirizzo residenza;

		private string reperibilitaCognome;

		/// <summary>
		/// Setters keep the reference they are given, so one Indirizzo assigned to both Residenza
		/// and Reperibilita is a single object, and editing it changes both.
		/// </summary>
		private Indirizzo reperibilita;

		private CertificatoMalattia malattia;

		public CertificatoDati Dati
		{
			get
			{
				return dati;
			}
			set
			{
				dati = value;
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

		public string ReperibilitaCognome
		{
			get
			{
				return reperibilitaCognome;
			}
			set
			{
				reperibilitaCognome = value;
			}
		}

		public Indirizzo Reperibilita
		{
			get
			{
				return reperibilita;
			}
			set
			{
				reperibilita = value;
			}
		}

		public CertificatoMalattia Malattia
		{
			get
			{
				return malattia;
			}
			set
			{
				malattia = value;
			}
		}

		public Certificato()
		{
		}
	}
}
