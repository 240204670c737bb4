using System;

namespace Beans
{
    /// <summary>
    /// Parametri usati in plugin ht calcolo diastasi, plugins ParametriManager e Pressione HyperTranslate
    /// </summary>
    public class Peso
    {
        /// <summary>
        /// Despite the class name, the summary tag names the value as diastasis; the same shape
        /// serves several measurement plugins.
        /// </summary>
        private string id;
        /// <summary>
        /// <guid>id</guid>
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private DateTime? data_esecuzione;
        /// <summary>
        /// <data_esecuzione>di rilevazione del calcolo</data_esecuzione>
        /// </summary>
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }

        /// <summary>
        /// Text value; its unit is in UnitaMisura and is not checked against it.
        /// </summary>
        private string valore;
        /// <summary>
		/// <valore>diastasi</valore>
		/// </summary>
		public string Valore
        {
            get { return valore; }
            set { valore = value; }
        }

        /// <summary>
        /// String view over IdPazienteMw, kept for older callers. Null or empty clears the id, and
        /// reading a cleared id gives an empty string, never null.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get {
                if (_idPazienteMw == null)
                {
                    return string.Empty;
                }

                return _idPazienteMw.IdStr;
            }
            set
            {
                if (string.IsNullOrEmpty(value)) {
                    _idPazienteMw = null;
                    return;
                }
                // Any other string is wrapped as a patient id, so assigning it replaces whatever
                // IIdMw was held before.
                _idPazienteMw = new IdMwPatient(value);
            }
        }

        /// <summary>
        /// Single backing store for both IdPaziente and IdPazienteMw, so the two never disagree.
        /// </summary>
        private global::Beans.Interface.IIdMw _idPazienteMw;
        /// <summary>
        /// <id_paziente_mw>codice Mw</id_paziente_mw>
        /// </summary>
        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { this._idPazienteMw = value; }
        }

        //modifiche introdotte in MW 4.6
        private DateTime? data_aggiornamento;
        /// <summary>
		/// <data_aggiornamento>Data aggiornamento registrazione</data_aggiornamento>
		/// </summary>
		public DateTime? DataAggiornamento
        {
            get { return data_aggiornamento; }
            set { data_aggiornamento = value; }
        }

        //modifiche introdotte in MW 4.6
        private global::Beans.Interface.IIdMw _idMedico;
        /// <summary>
        /// <id_medico>id del medico che ha effetuato la registrazione</id_medico>
        /// </summary>
        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
        }

        #region "MAXIMA"

        /// <summary>
        /// <id_problema>id del problema a cui l'observation è collegata può essere string.Empty</id_problema>
        /// </summary>

        private string _idProblema = string.Empty;
        /// <summary>
        /// Starts as empty string; empty means the observation is linked to no problem.
        /// </summary>
        public string IdProblema
        {
            get { return _idProblema; }
            set { _idProblema = value; }
        }

        /// <summary>
        /// <note>note</note>
        /// </summary>

        private string _nota = string.Empty;
        public string Nota
        {
            get { return _nota; }
            set { _nota = value; }
        }

        /// <summary>
        /// <unita_misura>unità di misura es.Kg</unita_misura>
        /// </summary>

        private string _unitaMisura = string.Empty;
        /// <summary>
        /// Starts empty, so a missing unit reads as empty rather than null.
        /// </summary>
        public string UnitaMisura
        {
            get { return _unitaMisura; }
            set { _unitaMisura = value; }
        }

        /// <summary>
		/// <id_esterno>codice di riferimento esterno</id_esterno>
		/// </summary>
		private string _idEsterno = string.Empty;
        /// <summary>
        /// Starts empty; an external reference is optional.
        /// </summary>
        public string IdEsterno
        {
            get { return _idEsterno; }
            set { _idEsterno = value; }
        }


        #endregion


    }
}
