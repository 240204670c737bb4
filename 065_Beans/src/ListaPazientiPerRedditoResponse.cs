using System.Collections.Generic;

namespace Beans
{
    /// <summary>
    /// Classe che contiene le risposte del web service 'Lista assistiti'
    /// </summary>
    public class ListaPazientiPerRedditoResponse
    {
        #region -- Private Field --

        // Codice asl assistiti
        private string codiceasl;
        // Codice errore
        private string codiceerrore;
        // codice regione
        private string codiceregione;
        // Descrizione errore in caso
        // di codice diverso da '00'
        private string descrizioneerrore;
        // codice fiscale medico richiedente
        private string codicefiscalemedico;
        // userid richiedente
        private string userid;
        // Lista assistiti
        private List<PazienteEsenteReddito> assistiti = new List<PazienteEsenteReddito>();
        #endregion

        #region -- Public Properties --
        /// <summary>
        /// Codice asl assistiti
        /// </summary>
        public string CodiceAsl
        {
            get
            {
                // Holds the reply of the Lista assistiti web service, whose field comment says
                // error details apply when the code differs from '00'.
                return codiceasl;
            }
            set
            {
                codiceasl = value;
            }
        }

        /// <summary>
        /// Codice di errore
        /// </summary>
        public string CodiceErrore
        {
            get
            {
                return codiceerrore;
            }
            set
            {
                codiceerrore = value;
            }

        }

        /// <summary>
        /// Codice regione
        /// </summary>
        public string CodiceRegione
        {
            get { return this.codiceregione; }
            set { this.codiceregione = value; }
        }

        /// <summary>
        /// Descrizione errore in caso
        /// di errore
        /// </summary>
        public string DescrizioneErrore
        {
            get { return this.descrizioneerrore; }
            set { this.descrizioneerrore = value; }
        }

        /// <summary>
        /// Codice fiscale medico
        /// </summary>
        public string CodiceFiscaleMedico
        {
            get { return this.codicefiscalemedico; }
            set { this.codicefiscalemedico = value; }
        }

        /// <summary>
        /// User id
        /// </summary>
        public string UserId
        {
            get { return this.userid; }
            set { this.userid = value; }
        }

        /// <summary>
        /// Lista degli assistiti
        /// </summary>
        public List<PazienteEsenteReddito> Assistiti
        {
            // Starts as an empty list rather than null, but the setter accepts a null list.
            get { return this.assistiti; }
            set { this.assistiti = value; }
        }
        #endregion
    }
}
