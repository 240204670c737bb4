/*
 * A record of one height measurement: an Id, a string Valore with its UnitaMisura, execution and
 * update dates, and links to a doctor, a problem and a patient. Each member is a plain
 * field-backed property except IdPaziente, which reads and writes the patient id through the
 * IdPazienteMw object.
 */
using System;

namespace Beans
{
    public class Altezza
    {
        /// <summary>
        /// Id and Valore start as null, while IdProblema, Nota, UnitaMisura and IdEsterno start as
        /// empty strings.
        /// </summary>
        private string id;

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private DateTime? data_esecuzione;

        public DateTime? DataEsecuzione
        {
            get { return this.data_esecuzione; }
            set { this.data_esecuzione = value; }
        }
        private string valore;

        public string Valore
        {
            get { return this.valore; }
            set { this.valore = value; }
        }
        private DateTime? data_aggiornamento;

        public DateTime? DataAggiornamento
        {
            get { return this.data_aggiornamento; }
            set { this.data_aggiornamento = value; }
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
        private string _nota = string.Empty;

        public string Nota
        {
            get { return this._nota; }
            set { this._nota = value; }
        }
        private string _unitaMisura = string.Empty;

        public string UnitaMisura
        {
            get { return this._unitaMisura; }
            set { this._unitaMisura = value; }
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

        /// <summary>
        /// Legacy string view of IdPazienteMw. Reading gives the stored id's IdStr, or an empty
        /// string when no id is set. Writing null or empty clears the id, and any other value is
        /// wrapped in an IdMwPatient, which decides by its length whether the text is the plain
        /// form or the hex form.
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
        /// Any IIdMw can be assigned here directly, and IdPaziente then returns that object's
        /// IdStr.
        /// </summary>
        private global::Beans.Interface.IIdMw _idPazienteMw;
        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }

    }
}
