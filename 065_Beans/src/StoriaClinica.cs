/*
 * Extends ProblemaBase with the parts of a problem tied to a specific patient: patient Mw id,
 * start date, certainty, update date, recording doctor and MAXIMA extras such as an additional
 * description and a coding. The patient id is stored once as an IIdMw, and the obsolete IdPaziente
 * gives a string view of it through IdMwPatient. Problema builds on this class, and its key-based
 * accessors read and write DataInizio.
 */
using System;

namespace Beans
{
    /// <summary>
    /// Storia clinica del paziente
    /// </summary>
    public class StoriaClinica : ProblemaBase
    {
        public StoriaClinica()
            : base()
        {
        }

        /// <summary>
        /// Backing field for DataInizio. It stays null until set, and Problema.ValueFromKey renders
        /// that null as "[N/A]".
        /// </summary>
        private DateTime? datainizio;
        /// <summary>
        /// The getter returns "" when no id is held. The setter clears the id on null or empty
        /// input, or else replaces any IIdMw set through IdPazienteMw with a new IdMwPatient.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get
            {
                if (_idPazienteMw == null)
                {
                    return string.Empty;
                }

                return _idPazienteMw.IdStr;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _idPazienteMw = null;
                    return;
                }

                _idPazienteMw = new IdMwPatient(value);
            }
        }

        private global::Beans.Interface.IIdMw _idPazienteMw;
        /// <summary>
        /// <id_paziente_mw>codice Mw</id_paziente_mw>
        /// </summary>
        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { this._idPazienteMw = value; }
        }

        /// <summary>
        /// Data inizio del problema medico
        /// </summary>
        /// <remarks>
        /// <datainizio></datainizio>
        /// </remarks>
        public DateTime? DataInizio
        {
            get { return datainizio; }
            set { datainizio = value; }
        }


        /// <summary>
        /// Certezza, IdProblemaMw, DescrizioneAggiuntiva and Codifica start as empty strings, while
        /// the dates and both ids start null.
        /// </summary>
        private string certezza = string.Empty;
        /// <summary>
        /// Problema:Certezza del problema medico - Storia clinica: Informazione su quanto una risposta è corretta
        /// </summary>
        /// <remarks>
        /// <certezza></certezza>
        /// </remarks>
        public string Certezza
        {
            get { return certezza; }
            set { certezza = value; }
        }

        private DateTime? dataAggiornamento;
        /// <summary>
        /// <data_aggiornamento>Data aggornamento registrazione</data_aggiornamento>
        /// </summary>
        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }

        private global::Beans.Interface.IIdMw idMedico;
        /// <summary>
        /// <id_medico>id del medico che ha effetuato la registrazione</id_medico>
        /// </summary>
        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return idMedico; }
            set { idMedico = value; }
        }

        #region "MAXIMA"

        /// <summary>
        /// <id_problema_mw></id_problema_mw>
        /// </summary>

        private string _idProblemaMw = string.Empty;
        public string IdProblemaMw
        {
            get { return _idProblemaMw; }
            set { this._idProblemaMw = value; }
        }

        private string _descrizioneAggiuntiva = string.Empty;
        public string DescrizioneAggiuntiva
        {
            get { return _descrizioneAggiuntiva; }
            set { _descrizioneAggiuntiva = value; }
        }

        /// <summary>
        /// Nullable, so an unset state stays distinct from false. This class applies no logic to
        /// DescrizioneAggiuntiva based on it.
        /// </summary>
        private bool? _usaDescrizioneAggiuntiva;
        /// <summary>
        /// <usaDescrizioneAggiuntiva>se false, ignora i valori della descrizione aggiuntiva</usaDescrizioneAggiuntiva>
        /// </summary>
        public bool? UsaDescrizioneAggiuntiva
        {
            get { return _usaDescrizioneAggiuntiva; }
            set { _usaDescrizioneAggiuntiva = value; }
        }

        private string _codifica = string.Empty;
        public string Codifica
        {
            get { return _codifica; }
            set { this._codifica = value; }
        }

        #endregion

    }
}
