/*
 * Holds an optional date and seven strings as a mutable record. Each property reads or writes its
 * backing field directly with no validation, so values come back out exactly as they went in.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class FarmacoPrescrizione
	{
		private string codiceMwContinuativo;

		/// <summary>
		/// This nullable date starts as null, unlike a plain DateTime, so callers must handle
		/// HasValue being false.
		/// </summary>
		private DateTime? dataPrescrizione;

		/// <summary>
		/// Quantita is kept as text, and comparing two values as strings orders "12" before "3", so
		/// parse it before any numeric use.
		/// </summary>
		private string quantita;

		private string codiceMinsan;

		private string nomePrescrizione;

		private string fascia;

		private string notaCuf;

		private string posologia;

		public string CodiceMwContinuativo
		{
			get
			{
				return codiceMwContinuativo;
			}
			set
			{
				codiceMwContinuativo = value;
			}
		}

		public DateTime? DataPrescrizione
		{
			get
			{
				return dataPrescrizione;
			}
			set
			{
				dataPrescrizione = value;
			}
		}

		public string Quantita
		{
			get
			{
				return quantita;
			}
			set
			{
				quantita = value;
			}
		}

		public string CodiceMinsan
		{
			get
			{
				return codiceMinsan;
			}
			set
			{
				codiceMinsan = value;
			}
		}

		public string NomePrescrizione
		{
			get
			{
				return nomePrescrizione;
			}
			set
			{
				nomePrescrizione = value;
			}
		}

		public string Fascia
		{
			get
			{
				return fascia;
			}
			set
			{
				fascia = value;
			}
		}

		public string NotaCuf
		{
			get
			{
				return notaCuf;
			}
			set
			{
				notaCuf = value;
			}
		}

		public string Posologia
		{
			get
			{
				return posologia;
			}
			set
			{
				posologia = value;
			}
		}

		public FarmacoPrescrizione()
		{
		}
	}
}
