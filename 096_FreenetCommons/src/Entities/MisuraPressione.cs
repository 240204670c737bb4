/*
 * Holds a DateTime and four strings as a mutable record. The three values beside the date are
 * plain text, so nothing bounds them, and nothing checks PressioneMinima against PressioneMassima.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class MisuraPressione
	{
		private DateTime dataEsecuzione;

		/// <summary>
		/// As strings, "120" compares below "90" ordinally, so parse these values before any range
		/// or minimum/maximum test.
		/// </summary>
		private string pressioneMinima;

		private string pressioneMassima;

		private string frequenzaCardiaca;

		private string breveNotaPressione;

		public DateTime DataEsecuzione
		{
			get
			{
				return dataEsecuzione;
			}
			set
			{
				dataEsecuzione = value;
			}
		}

		public string PressioneMinima
		{
			get
			{
				return pressioneMinima;
			}
			set
			{
				pressioneMinima = value;
			}
		}

		public string PressioneMassima
		{
			get
			{
				return pressioneMassima;
			}
			set
			{
				pressioneMassima = value;
			}
		}

		public string FrequenzaCardiaca
		{
			get
			{
				return frequenzaCardiaca;
			}
			set
			{
				frequenzaCardiaca = value;
			}
		}

		public string BreveNotaPressione
		{
			get
			{
				return breveNotaPressione;
			}
			set
			{
				breveNotaPressione = value;
			}
		}

		public MisuraPressione()
		{
		}
	}
}
