namespace Beans
{
    /// <summary>
    /// PPIP ovvero Prestazioni di Particolare Impegno Professionale
    /// </summary>
    public class PPIP : Visita
    {
        private string codice;
        /// <summary> 
        /// <codice></codice>
        /// </summary> 
        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }


        /// <summary>
        /// Unlike the fields below it, this one starts as null, not empty.
        /// </summary>
        private string descrizione;
        /// <summary> 
        /// <descrizione>descrizione libera</descrizione>
        /// </summary> 
        public string Descrizione
        {
            get { return descrizione; }
            set { descrizione = value; }
        }


        #region PPIP

        /// <summary> 
        /// <prezzo></prezzo>
        /// </summary> 
        private string _prezzo = string.Empty;
        /// <summary>
        /// Price as text, empty by default; no currency or number check happens here.
        /// </summary>
        public string Prezzo
        {
            get { return _prezzo; }
            set { this._prezzo = value; }
        }

        /// <summary> 
        /// <id_concessione_richiesta_prestazione>id del relativo pacchetto <id_concessione_richiesta_prestazione/>
        /// </summary> 
        private string _idConcessione = string.Empty;
        /// <summary>
        /// Empty when the service belongs to no package.
        /// </summary>
        public string IdConcessione
        {
            get { return this._idConcessione; }
            set { this._idConcessione = value; }
        }

        /// <summary> 
        /// <stato>programmata, prenotata, annullata,….</stato>
        /// </summary> 

        private string _stato = string.Empty;
        /// <summary>
        /// Free text; the states listed in the summary are not enforced here.
        /// </summary>
        public string Stato
        {
            get { return this._stato; }
            set { this._stato = value; }
        }

        /// <summary> 
        /// <esecutore> eventuale medico o specialista che esegue la prestazione</esecutore>
        /// </summary> 

        private string _esecutore = string.Empty;
        public string Esecutore
        {
            get { return this._esecutore; }
            set { this._esecutore = value; }
        }
        #endregion
    }
}
