/*
 * Stores a DateTime and four strings as a mutable record, with pass-through properties and no
 * validation.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class Intolleranza
	{
		/// <summary>
		/// Non-nullable, so an unset value reads as DateTime.MinValue rather than null, unlike the
		/// nullable dates in classes such as Esenzione.
		/// </summary>
		private DateTime dataRegistrazione;

		private string nome;

		private string nota;

		private string codiceMinsan;

		private string codiceAtc;

		public DateTime DataRegistrazione
		{
			get
			{
				return dataRegistrazione;
			}
			set
			{
				dataRegistrazione = value;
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

		public string Nota
		{
			get
			{
				return nota;
			}
			set
			{
				nota = value;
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

		public string CodiceAtc
		{
			get
			{
				return codiceAtc;
			}
			set
			{
				codiceAtc = value;
			}
		}

		public Intolleranza()
		{
		}
	}
}
