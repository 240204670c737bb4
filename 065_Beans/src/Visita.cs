using System;
using Beans.Interface;

namespace Beans
{	
	/// <summary>
	/// A visit or service for a patient. The date fields are non-nullable, so an unset date reads
	/// as DateTime.MinValue.
	/// </summary>
	public class Visita
	{
		IIdMw idpaziente;
		string idprestazioneOvisita;
		DateTime dataeffettuazione;
		DateTime dataAutorizzazione;
		Tipologia tipologia;
		TipoDiagnosi tipodiagnosi;
		string tipocontatto;
		string nota;
		string nome;
		int quantita;
		DateTime dataAggiornamento;
		IIdMw idMedico;
        string _id = string.Empty;

        /// <summary>
        /// Codice visita attribuito dall'esterno
        /// </summary>
        public string CodiceEsterno { get { return _codiceEsterno; } set {
            this._codiceEsterno = value;
        } }

        /// <summary>
        /// Codice dell'accesso nel sistema
        /// </summary>
		public string Id { get { return _id; } set { _id = value; } }
        
        /// <summary>
        /// Codice dell'accesso nel sistema del chiamante
        /// </summary>
		public string IdEsterno { get { return _idEsterno; } set { _idEsterno = value; } }

		/// <summary>
		/// Declared after the properties that use them, and start empty rather than null.
		/// </summary>
		string _codiceEsterno=string.Empty;
		string _idEsterno = string.Empty;

		public IIdMw IdPaziente { get { return idpaziente; } set { idpaziente = value; } }
		/// <summary>
		/// Codice della prestazione utilizzato nei bilanci di accorpamento
		/// </summary>
		public string IdPrestazioneOvisita { get { return idprestazioneOvisita; } set { idprestazioneOvisita = value; } }
		/// <summary>
		/// Data di erogazione della prestazione
		/// </summary>
		public DateTime DataEffettuazione { get { return dataeffettuazione; } set { dataeffettuazione = value; } }
		/// <summary>
		/// Data di autorizzazione della prestazione
		/// </summary>
		public DateTime DataAutorizzazione { get { return dataAutorizzazione; } set { dataAutorizzazione = value; } }

		public Tipologia Tipologia { get { return tipologia; } set { tipologia = value; } }

		public TipoDiagnosi TipoDiagnosi { get { return tipodiagnosi; } set { tipodiagnosi = value; } }

		public string TipoContatto { get { return tipocontatto; } set { tipocontatto = value; } }

		public string Nota { get { return nota; } set { nota = value; } }
		/// <summary>
		/// Nome della prestazione utilizzato nei report
		/// </summary>
		public string NomePrestazione { get { return nome; } set { nome = value; } }
		/// <summary>
		/// Numero di prestazioni uguali accorpate
		/// </summary>
		public int Quantita { get { return quantita; } set { quantita = value; } }

		/// <summary>
		/// Codice ICD9 della diagnosi
		/// </summary>
		public string Icd9Diagnosi { get; set; }

		/// <summary>
		/// Not nullable, so an object whose date was never set reports DateTime.MinValue instead of
		/// "no date".
		/// </summary>
		public DateTime DataAggiornamento { get { return dataAggiornamento; } set
            {
                                dataAggiornamento = value;
            } }

		public IIdMw IdMedico { get { return idMedico; } set { idMedico = value; } }

		/// <summary>
		/// Provisional visit: listed apart from the definitive ones in the flow screens
		/// </summary>
		public bool Provvisoria { get; set; }

		/// <summary>
		/// The names the flow screens (160) give the date and the patient's code
		/// </summary>
		public DateTime Data { get { return DataEffettuazione; } }

		public string CodicePaziente { get { return idpaziente == null ? null : idpaziente.IdStr; } }


	}

}
