/*
 * Holds the shared data of an authorization record as get/set pairs over protected fields, so
 * subclasses can also reach the fields directly. Nothing here validates or links the values. Both
 * string identifiers start empty, the three dates and the quantity are nullable, and the remaining
 * references start null until assigned.
 */
using System;

using Beans;
using Beans.Interface;

namespace Beans.Abstract
{
	public abstract class AbstractAutorizzazione
	{
		protected string id = string.Empty;

		public string Id { get { return id; } set { id = value; } }

		protected string idEsterno = string.Empty;

		public string IdEsterno { get { return idEsterno; } set { idEsterno = value; } }

        protected IIdMw idPazienteMw;
        public IIdMw IdPazienteMw { get { return idPazienteMw; } set { idPazienteMw = value; } }

        protected IIdMw idMedico;
        public IIdMw IdMedico { get { return idMedico; } set { idMedico = value; } }

        /// <summary>
        /// Several property names differ from their fields: DataAutorizzazione wraps data_inizio,
        /// NumeroAutorizzazione wraps protocollo and Quantita wraps numeroMassimo.
        /// </summary>
        protected DateTime? data_inizio;
		public DateTime? DataAutorizzazione { get { return data_inizio; } set { data_inizio = value; } }

		protected DateTime? data_fine;
		public DateTime? DataFineAutorizzazione { get { return data_fine; } set { data_fine = value; } }

		protected DateTime? data_aggiornamento;
		public DateTime? DataAggiornamento { get { return data_aggiornamento; } set { data_aggiornamento = value; } }

		protected string protocollo;
		public string NumeroAutorizzazione { get { return protocollo; } set { protocollo = value; } }

		protected Int32? numeroMassimo;
		public Int32? Quantita { get { return numeroMassimo; } set { numeroMassimo = value; } }

		protected string nota;
		public string Note { get { return nota; } set { nota = value; } }
	}
}
