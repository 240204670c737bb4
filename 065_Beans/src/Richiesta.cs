/*
 * A request record for a patient: codes, dates, quantity, cost, the exemption applied, a note,
 * type and state, flags for highlighting and printing, and links to the doctor, the problem and
 * the originating problem. The patient is held as an IIdMw in IdPazienteMw, and the obsolete
 * string IdPaziente property converts to and from that object.
 */
using System;

namespace Beans
{
    public class Richiesta
    {
        /// <summary>
        /// Every string here starts empty. IdPazienteMw and IdMedico start null, and DataRichiesta
        /// and DataAggiornamento have no value.
        /// </summary>
        private string _id = string.Empty;

        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        private string _codeRichiesta = string.Empty;

        public string CodiceRichiesta
        {
            get { return this._codeRichiesta; }
            set { this._codeRichiesta = value; }
        }
        private string _codeNtRichiesta = string.Empty;

        public string CodiceNtRichiesta
        {
            get { return this._codeNtRichiesta; }
            set { this._codeNtRichiesta = value; }
        }
        private DateTime? _dataRichiesta;

        public DateTime? DataRichiesta
        {
            get { return this._dataRichiesta; }
            set { this._dataRichiesta = value; }
        }
        private DateTime? _dataAggiornamento;

        public DateTime? DataAggiornamento
        {
            get { return this._dataAggiornamento; }
            set { this._dataAggiornamento = value; }
        }

        /// <summary>
        /// Reading gives the stored id's IdStr, or an empty string when no id is set. Writing null
        /// or empty clears the id, and other text becomes an IdMwPatient, where a 22-character
        /// value is taken as plain and any other length as hex.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get
            {
                if (_idPazienteMw == null) return string.Empty;
                else return _idPazienteMw.IdStr;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    _idPazienteMw = null;
                else
                    _idPazienteMw = new IdMwPatient(value);
            }
        }
        /// <summary>
        /// Any IIdMw can be stored here directly, and IdPaziente then reports that object's IdStr.
        /// </summary>
        private global::Beans.Interface.IIdMw _idPazienteMw;
        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }
        private global::Beans.Interface.IIdMw _idMedico;

        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return this._idMedico; }
            set { this._idMedico = value; }
        }
        private string _idProblema = string.Empty;

        public string IdProblema
        {
            get { return this._idProblema; }
            set { this._idProblema = value; }
        }

        private string _idProblemaOriginario = string.Empty;

        public string IdProblemaOriginario
        {
            get { return this._idProblemaOriginario; }
            set { this._idProblemaOriginario = value; }
        }
        private string _descrizione = string.Empty;

        public string Descrizione
        {
            get { return this._descrizione; }
            set { this._descrizione = value; }
        }
        /// <summary>
        /// Nullable, so null marks an unspecified quantity, distinct from zero.
        /// </summary>
        private Nullable<Int32> _quantita;

        public Nullable<Int32> Quantita
        {
            get { return this._quantita; }
            set { this._quantita = value; }
        }
        /// <summary>
        /// Each Richiesta gets its own new EsenzioneBase, so EsenzioneApplicata is never null
        /// unless null is assigned. The exemption's fields start as null.
        /// </summary>
        private EsenzioneBase _esenzione = new EsenzioneBase();

        public EsenzioneBase EsenzioneApplicata
        {
            get { return this._esenzione; }
            set { this._esenzione = value; }
        }

        private string _nota = string.Empty;

        public string Nota
        {
            get { return this._nota; }
            set { this._nota = value; }
        }
        private string _idNota = string.Empty;

        public string IdNota
        {
            get { return this._idNota; }
            set { this._idNota = value; }
        }
        private string _tipo = string.Empty;

        public string Tipo
        {
            get { return this._tipo; }
            set { this._tipo = value; }
        }
        private string _stato = string.Empty;

        public string Stato
        {
            get { return this._stato; }
            set { this._stato = value; }
        }

        /// <summary>
        /// Starts at zero and is not nullable, so a request without a cost reads as 0.
        /// </summary>
        private decimal _costo = 0;

        public decimal Costo
        {
            get { return this._costo; }
            set { this._costo = value; }
        }
        private string _indotto = string.Empty;

        public string Indotto
        {
            get { return this._indotto; }
            set { this._indotto = value; }
        }

        /// <summary>
        /// Evidenza and Stampato are plain bools that start false, unlike the nullable Stampato of
        /// Consiglio.
        /// </summary>
        private bool _evidenza = false;

        public bool Evidenza
        {
            get { return this._evidenza; }
            set { this._evidenza = value; }
        }

        private bool _stampato = false;

        public bool Stampato
        {
            get { return this._stampato; }
            set { this._stampato = value; }
        }

        private string _idEsterno = string.Empty;

        public string IdEsterno
        {
            get
            {
                return _idEsterno;
            }

            set
            {
                _idEsterno = value;
            }
        }

    }
}
