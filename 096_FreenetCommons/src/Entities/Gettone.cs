/*
 * Holds six strings and a DateTime as a mutable record with pass-through properties. Nothing
 * checks their format, whether Id is unique, or whether related fields are set together.
 */
using System;

namespace Freenet.Commons.Entities
{
	public class Gettone
	{
		private string id;

		private string auto;

		private string infoId;

		private string origine;

		private string tipo;

		/// <summary>
		/// Non-nullable, so an instance never given a TimeRilascio reports DateTime.MinValue. The
		/// setter stores an assigned value as it is, with its Kind unchanged.
		/// </summary>
		private DateTime timeRilascio;

		private string ruolo;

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

		public string Auto
		{
			get
			{
				return auto;
			}
			set
			{
				auto = value;
			}
		}

		public string InfoId
		{
			get
			{
				return infoId;
			}
			set
			{
				infoId = value;
			}
		}

		public string Origine
		{
			get
			{
				return origine;
			}
			set
			{
				origine = value;
			}
		}

		public string Tipo
		{
			get
			{
				return tipo;
			}
			set
			{
				tipo = value;
			}
		}

		public DateTime TimeRilascio
		{
			get
			{
				return timeRilascio;
			}
			set
			{
				timeRilascio = value;
			}
		}

		public string Ruolo
		{
			get
			{
				return ruolo;
			}
			set
			{
				ruolo = value;
			}
		}

		public Gettone()
		{
		}
	}
}
