/*
 * Stores three strings and two optional dates as a mutable record whose properties pass values
 * straight through, with no trimming, format check or validation.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class Esenzione
	{
		private string codiceMillewin;

		private string codiceNazionale;

		private string nome;

		/// <summary>
		/// Both dates are nullable, so null means unset, and nothing here requires DataScadenza to
		/// fall after DataDecorrenza.
		/// </summary>
		private DateTime? dataDecorrenza;

		private DateTime? dataScadenza;

		public string CodiceMillewin
		{
			get
			{
				return codiceMillewin;
			}
			set
			{
				codiceMillewin = value;
			}
		}

		public string CodiceNazionale
		{
			get
			{
				return codiceNazionale;
			}
			set
			{
				codiceNazionale = value;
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

		public DateTime? DataDecorrenza
		{
			get
			{
				return dataDecorrenza;
			}
			set
			{
				dataDecorrenza = value;
			}
		}

		public DateTime? DataScadenza
		{
			get
			{
				return dataScadenza;
			}
			set
			{
				dataScadenza = value;
			}
		}

		public Esenzione()
		{
		}
	}
}
