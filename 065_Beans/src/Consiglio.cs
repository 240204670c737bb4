/*
 * A piece of advice given to a patient: who gave it, the patient and problem it concerns, its
 * text, reference and description, start and update dates, and whether it was printed. The patient
 * is held as an IIdMw in IdPazienteMw, and the obsolete string IdPaziente property only converts
 * to and from that object.
 */
using System;

namespace Beans
{
    public class Consiglio
    {
        /// <summary>
        /// IdMedico and IdPazienteMw start as null, and every string property in this class starts
        /// as an empty string.
        /// </summary>
        private global::Beans.Interface.IIdMw idMedico;

        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return this.idMedico; }
            set { this.idMedico = value; }
        }

        private string idpaziente = string.Empty;

        /// <summary>
        /// Reads return IdPazienteMw's IdStr, or an empty string when no id is set. Writing null or
        /// empty clears IdPazienteMw, and any other text becomes a new IdMwPatient, which
        /// classifies it by length as plain or hex form.
        /// </summary>
        [Obsolete("Usare IdPazienteMW")]
        public string IdPaziente
        {
            get
            {
                if (idPazienteMw == null) return string.Empty;
                else return idPazienteMw.IdStr;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    this.idPazienteMw = null;
                else
                    this.idPazienteMw = new IdMwPatient(value);
            }
        }
        private global::Beans.Interface.IIdMw idPazienteMw;

        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return this.idPazienteMw; }
            set { this.idPazienteMw = value; }
        }
        private DateTime? datainizio;

        public DateTime? DataInizio
        {
            get { return this.datainizio; }
            set { this.datainizio = value; }
        }
        private DateTime? dataAggiornamento;

        public DateTime? DataAggiornamento
        {
            get { return this.dataAggiornamento; }
            set { this.dataAggiornamento = value; }
        }
        private string id = string.Empty;

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private string _idProblema = string.Empty;

        public string IdProblema
        {
            get { return this._idProblema; }
            set { this._idProblema = value; }
        }
        private string descrizione = string.Empty;

        public string Descrizione
        {
            get { return this.descrizione; }
            set { this.descrizione = value; }
        }
        /// <summary>
        /// Nullable, so it has three states: printed, not printed, and null, which is the starting
        /// value.
        /// </summary>
        private bool? _stampato;

        public bool? Stampato
        {
            get { return this._stampato; }
            set { this._stampato = value; }
        }
        private string _riferimento = string.Empty;

        public string Riferimento
        {
            get { return this._riferimento; }
            set { this._riferimento = value; }
        }
        private string _testo = string.Empty;

        public string Testo
        {
            get { return this._testo; }
            set { this._testo = value; }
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
