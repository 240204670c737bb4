/*
 * Holds five strings in a mutable object whose properties pass values straight through. Instances
 * are shared by reference, so a Certificato or Paziente holding an Indirizzo sees any later edit
 * made to that same object.
 */
namespace Freenet.Commons.Entities
{
	public class Indirizzo
	{
		private string via;

		private string comune;

		private string provincia;

		private string numeroCivico;

		private string cap;

		public string Via
		{
			get
			{
				return via;
			}
			set
			{
				via = value;
			}
		}

		public string Comune
		{
			get
			{
				return comune;
			}
			set
			{
				comune = value;
			}
		}

		public string Provincia
		{
			get
			{
				return provincia;
			}
			set
			{
				provincia = value;
			}
		}

		public string NumeroCivico
		{
			get
			{
				return numeroCivico;
			}
			set
			{
				numeroCivico = value;
			}
		}

		public string Cap
		{
			get
			{
				return cap;
			}
			set
			{
				cap = value;
			}
		}

		public Indirizzo()
		{
		}
	}
}
