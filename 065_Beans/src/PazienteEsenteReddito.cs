using System;

namespace Beans
{
    ///<summary>
    /// Classe che contiene le informazioni
    /// dei singoli assistiti per i quali 
    /// il cittadino ha fatto richiesta esenzione per reddito
    /// 'Lista assistiti'
    /// </summary>
    public class PazienteEsenteReddito : IComparable<PazienteEsenteReddito>
    {
        #region -- Private Fields --
        // codice id assistito
        private string idpaziente;
        // codice asl assistito
        private string codiceasl;
        // Codice esenzione assistito
        private string codiceesenzione;
        // Codice fiscale assistito
        private string codicefiscale;
        // Codice regione assistito
        private string codiceregione;
        // COgnome assistito
        private string cognome;
        // Data fine esenzione
        private DateTime dataa;
        // Data inizio esenzione
        private DateTime datada;
        // Nome assistito
        private string nome;
        #endregion

        #region -- Public Properties --
        /// <summary>
        /// ID paziente
        /// </summary>
        public string IdPaziente
        {
            get { return this.idpaziente; }
            set { this.idpaziente = value; }
        }
        /// <summary>
        /// Codice asl
        /// </summary>
        public string CodiceAsl
        {
            get { return this.codiceasl; }
            set { this.codiceasl = value; }
        }
      
        /// <summary>
        /// Codice esenzione
        /// </summary>
        public string CodiceEsenzione
        {
            get { return this.codiceesenzione; }
            set { this.codiceesenzione = value; }
        }

        /// <summary>
        /// Codice fiscale
        /// </summary>
        public string CodiceFiscale
        {
            get { return this.codicefiscale; }
            set { this.codicefiscale = value; }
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
        /// Cognome
        /// </summary>
        public string Cognome
        {
            get { return this.cognome; }
            set { this.cognome = value; }
        }

        /// <summary>
        /// Data fine
        /// </summary>
        public DateTime DataA
        {
            get { return this.dataa; }
            set { this.dataa = value; }
        }

        /// <summary>
        /// Data inizio
        /// </summary>
        public DateTime DataDa
        {
            get { return this.datada; }
            set { this.datada = value; }
        }

        /// <summary>
        /// Nome
        /// </summary>
        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }
        #endregion

        #region -- Public Methods --
        /// <summary>
        /// ToString gives the text used for sorting: "Cognome Nome" joined by one space, so a null
        /// part turns into an empty string and the text starts or ends with a space.
        /// </summary>
        public override string ToString()
        {
            return this.Cognome + " " + this.Nome;
        }

        /// <summary>
        /// Confronta due assistiti per cognome e nome in ordine crescente.
        /// </summary>        
        public int SortByNameAscending(PazienteEsenteReddito paziente)
        {
            // Compares the surname-name text with the culture-sensitive String.CompareTo and
            // throws when paziente is null, unlike CompareTo below.
            return this.ToString().CompareTo(paziente.ToString());
        }

        //Default comparer.
        public int CompareTo(PazienteEsenteReddito paziente)
        {
            // A null argument sorts before this instance, following the IComparable rule.
            if (paziente == null)
            {
                return 1;
            }
            return this.ToString().CompareTo(paziente.ToString());
        }
        #endregion
    }
}
