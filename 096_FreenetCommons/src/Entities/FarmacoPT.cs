/*
 * Carries a required start date, an optional end date and eleven text fields, each exposed by a
 * property that reads or writes its field directly. Every value is kept exactly as assigned, so
 * any parsing, code lookup or consistency check must happen in the calling code.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class FarmacoPT
	{
		/// <summary>
		/// A plain DateTime never reads as null: an instance whose DataInizio was never set reports
		/// DateTime.MinValue, so test for that value to detect a missing start.
		/// </summary>
		private DateTime dataInizio;

		/// <summary>
		/// Null means no end date, and nothing compares it with DataInizio, so an end before the
		/// start is kept as given.
		/// </summary>
		private DateTime? dataFine;

		private string aic;

		private string descrizione;

		/// <summary>
		/// Qta is text, so as strings "10" orders before "9"; convert it before doing arithmetic or
		/// numeric comparison.
		/// </summary>
		private string qta;

		private string classe;

		private string notaAifa;

		private string posologia;

		private string codiceEsenzione;

		private string codiceIcd9;

		private string descrizioneDiagnosi;

		private string codiceNonSostituibile;

		private string protocolloPte;

		public DateTime DataInizio
		{
			get
			{
				return dataInizio;
			}
			set
			{
				dataInizio = value;
			}
		}

		public DateTime? DataFine
		{
			get
			{
				return dataFine;
			}
			set
			{
				dataFine = value;
			}
		}

		public string Aic
		{
			get
			{
				return aic;
			}
			set
			{
				aic = value;
			}
		}

		public string Descrizione
		{
			get
			{
				return descrizione;
			}
			set
			{
				descrizione = value;
			}
		}

		public string Qta
		{
			get
			{
				return qta;
			}
			set
			{
				qta = value;
			}
		}

		public string Classe
		{
			get
			{
				return classe;
			}
			set
			{
				classe = value;
			}
		}

		public string NotaAifa
		{
			get
			{
				return notaAifa;
			}
			set
			{
				notaAifa = value;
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

		public string CodiceEsenzione
		{
			get
			{
				return codiceEsenzione;
			}
			set
			{
				codiceEsenzione = value;
			}
		}

		public string CodiceIcd9
		{
			get
			{
				return codiceIcd9;
			}
			set
			{
				codiceIcd9 = value;
			}
		}

		public string DescrizioneDiagnosi
		{
			get
			{
				return descrizioneDiagnosi;
			}
			set
			{
				descrizioneDiagnosi = value;
			}
		}

		public string CodiceNonSostituibile
		{
			get
			{
				return codiceNonSostituibile;
			}
			set
			{
				codiceNonSostituibile = value;
			}
		}

		public string ProtocolloPte
		{
			get
			{
				return protocolloPte;
			}
			set
			{
				protocolloPte = value;
			}
		}

		public FarmacoPT()
		{
		}
	}
}
