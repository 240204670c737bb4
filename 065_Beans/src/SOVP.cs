/*
 * Problem-list record keyed by a Mw id for the user and one for the patient. Each id is stored
 * once as an IIdMw. Obsolete string accessors wrap that storage: UserId goes through IdMwUser and
 * CodicePaziente through IdMwPatient. Both return an empty string when unset and clear the id on
 * null or empty input. The remaining members hold the problem code, description, optional type,
 * dates and MAXIMA extras.
 */
using System;


namespace Beans
{
    /// <summary>
    /// Oggetto Problem List di MW
    /// </summary>
    public class SOVP
    {
        #region Constructors
        public SOVP()
        {

        }
        #endregion

        /// <summary>
        /// <dataopen>data di apertura del problema</dataopen>
        /// </summary>

        private DateTime? _dataOpen; 
        public DateTime? DataOpen
        {
            get { return this._dataOpen; }
            set { this._dataOpen = value; }
        }

        /// <summary>
        /// <iduser>codice utente che ha aperto il problema</iduser>
        /// </summary>

        private global::Beans.Interface.IIdMw _idMedico;
        /// <summary>
        /// UserId and IdMedico share _idMedico. Setting UserId to a non-empty string replaces any
        /// IIdMw previously assigned through IdMedico with a new IdMwUser.
        /// </summary>
        [Obsolete("Usare IdMedico")]
        public string UserId
        {
            get {
                if (_idMedico == null)
                {
                    return string.Empty;
                }

                return _idMedico.IdStr;
            }
            set
            {
                // A null or empty value clears the id, so the getter then returns "", not null.
                if (string.IsNullOrEmpty(value)) {
                    _idMedico = null;
                    return;
                }
                _idMedico = new IdMwUser(value);
            }
        }

        /// <summary>
        /// <idmw>codice Mw</idmw>
        /// </summary>
        public global::Beans.Interface.IIdMw IdMedico
        {
            get { return _idMedico; }
            set { this._idMedico = value; }
        }

        private global::Beans.Interface.IIdMw _idPazienteMw;
        /// <summary>
        /// <codice_paziente>codice paziente</codice_paziente>
        /// </summary>
        public global::Beans.Interface.IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { this._idPazienteMw = value; }
        }

        /// <summary>
        /// Works like UserId but on _idPazienteMw, wrapping non-empty values in IdMwPatient. It
        /// shares storage with IdPazienteMw.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string CodicePaziente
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

                _idPazienteMw = new IdMwPatient(value);
            }
        }

        /// <summary>
        /// <codice_problema>codice del problema sdoppiato "codice_icd9_cm/codice_icd9"</codice_problema>
        /// </summary>

        private string _codiceProblema;
        /// <summary>
        /// The code is stored as given; nothing here splits or checks its two parts.
        /// </summary>
        public string CodiceProblema
        {
            get { return this._codiceProblema; }
            set { this._codiceProblema = value; }
        }

        private string _descrizione;
        /// <summary>
        ///<descrizione>descrizione del problema fissa</descrizione>
        /// </summary>
        public string Descrizione
        {
            get { return this._descrizione; }
            set { this._descrizione = value; }
        }

        /// <summary>
        /// <tipo>tipo di problem list ovvero SOVP_TIPO_DETTAGLIO, etc.  </tipo>
        /// </summary>

        private SOVPType? _tipo;
        /// <summary>
        /// Nullable, so null means no problem-list type has been assigned.
        /// </summary>
        public SOVPType? Tipo
        {
            get { return this._tipo; }
            set { this._tipo = value; }
        }



        /// <summary>
        /// Id, CodiceEsterno and InfoAggiuntive default to an empty string, while CodiceProblema
        /// and Descrizione start null.
        /// </summary>
        private string id = string.Empty;
        public string Id
        {
            get{ return id; }
            set { id = value; }
        }

        #region "MAXIMA"

        /// <summary>
        /// <codice_esterno>codice univoco esterno per identificazione del record di problem list</codice_esterno>
        /// </summary>

        private string _codiceEsterno = string.Empty;
        public string CodiceEsterno
        {
            get { return this._codiceEsterno; }
            set { this._codiceEsterno = value; }
        }

        private string _infoAggiuntive = string.Empty;
        /// <summary>
        /// <info_aggiuntive>campo libero ad uso degli sviluppatori</info_aggiuntive>
        /// </summary>
        public string InfoAggiuntive
        {
            get { return this._infoAggiuntive; }
            set { this._infoAggiuntive = value; }
        }

        #endregion

        /// <summary>
        /// <data_aggiornamento></data_aggiornamento>
        /// </summary>
        
        private DateTime? dataAggiornamento; 
        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }

    }
}
