/*
 * Holds a required DataInizio, two optional dates and four strings as a mutable record whose
 * properties pass values through with no checks.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class Problema
	{
		private string icd9;

		private string nomeProblema;

		/// <summary>
		/// An unset DataInizio reads as DateTime.MinValue, not null, so sorting records by it puts
		/// unset ones first.
		/// </summary>
		private DateTime dataInizio;

		/// <summary>
		/// Null means no end date. Nothing keeps DataFine or DataAggiornamento after DataInizio.
		/// </summary>
		private DateTime? dataFine;

		private DateTime? dataAggiornamento;

		private string stato;

		private string certezza;

		public string ICD9
		{
			get
			{
				return icd9;
			}
			set
			{
				icd9 = value;
			}
		}

		public string NomeProblema
		{
			get
			{
				return nomeProblema;
			}
			set
			{
				nomeProblema = value;
			}
		}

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

		public DateTime? DataAggiornamento
		{
			get
			{
				return dataAggiornamento;
			}
			set
			{
				dataAggiornamento = value;
			}
		}

		public string Stato
		{
			get
			{
				return stato;
			}
			set
			{
				stato = value;
			}
		}

		public string Certezza
		{
			get
			{
				return certezza;
			}
			set
			{
				certezza = value;
			}
		}

		public Problema()
		{
		}
	}
}
