using System;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Informazioni dell'esenzione.
    /// </summary>
    [Serializable]
    public class Esenzione
    {
        /// <summary>
        /// Codice dell'esenzione (se vuoto recupero info sul titolo di esenzione)
        /// </summary>
        public string CodiceEsenzione { get; set; }
        /// <summary>
        /// Descrizione dell'esenzione
        /// </summary>
        public string DescrizioneEsenzione { get; set; }
        /// <summary>
        /// Note dell'esenzione
        /// </summary>
        public string NoteEsenzione { get; set; }
        /// <summary>
        /// Codice della tipologia di esenzione:
        ///    01 – Esenzione per età: età minima
        ///    02 – Esenzione per età: età massima
        ///    03 – Esenzione per patologia
        /// </summary>
        public string CodiceTipoEsenzione { get; set; }
        /// <summary>
        /// Flag quota fissa (‘S’: Si, ‘N’: No)
        /// </summary>
        public string QuotaFissa { get; set; }
        /// <summary>
        /// Data scadenza esenzione
        /// </summary>
        public Nullable<DateTime> DataScadenzaEsenzione { get; set; }
        /// <summary>
        /// Valore giorni di validità con valori possibili:
        ///    0 – Nessuna validità
        ///    >0 – Maggiore di 0
        /// </summary>
        public Nullable<int> GiorniValidita { get; set; }
        /// <summary>
        /// Campo transcodificato: Prescrivibilità codificata in base alle regole di visualizzazione
        /// </summary>
        public string Prescrivibile { get; set; }
        /// <summary>
        /// Valore intero corrispondente all’età minima da considerare
        /// </summary>
        public Nullable<int> EtaMinima { get; set; }
        /// <summary>
        /// Valore intero corrispondente all’età massima da considerare
        /// </summary>
        public Nullable<int> EtaMassima { get; set; }
        /// <summary>
        /// Data sistema dell’ultimo aggiornamento dell’esenzione
        /// </summary>
        public Nullable<System.DateTime> TimestampUltimaModifica { get; set; }          


        /// <summary>
        /// Strings start empty rather than null so callers can compare or concatenate them without
        /// null checks. Dates, days and ages stay null to mean "not provided", as distinct from
        /// zero.
        /// </summary>
        public Esenzione()
        {
            this.CodiceEsenzione = string.Empty;
            this.DescrizioneEsenzione = string.Empty;
            this.NoteEsenzione = string.Empty;
            this.CodiceTipoEsenzione = string.Empty;
            this.QuotaFissa = string.Empty;
            this.DataScadenzaEsenzione = null;
            this.GiorniValidita = null;
            this.Prescrivibile = string.Empty;
            this.EtaMinima = null;
            this.EtaMassima = null;
            this.TimestampUltimaModifica = null;
        }
    }

    /// <summary>
    /// Pairs one exemption with one diagnosis for a person; both objects are serialized along with
    /// it.
    /// </summary>
    [Serializable]
    public class EsenzionePersona
    {
        /// <summary>
        /// Public fields rather than properties; assigning a different instance changes what
        /// CodiceEsenzione and CodiceDiagnosi read and write.
        /// </summary>
        public Esenzione Esenzione;
        public Diagnosi Diagnosi;

        /// <summary>
        /// Codice Esenzione
        /// </summary>
        public string CodiceEsenzione
        {
            // Delegates to the Esenzione field, so this throws NullReferenceException if that
            // field has been set to null; the constructor always assigns it first.
            get { return this.Esenzione.CodiceEsenzione; }
            set { this.Esenzione.CodiceEsenzione = value; }
        }

        /// <summary>
        /// Codice Diagnosi
        /// </summary>
        public string CodiceDiagnosi
        {
            // Same rule as CodiceEsenzione: reads and writes go straight to the Diagnosi field and
            // fail if it is null.
            get { return this.Diagnosi.CodiceDiagnosi; }
            set { this.Diagnosi.CodiceDiagnosi = value; }
        }

        /// <summary>
        /// Data inizio validità
        /// </summary>
        public Nullable<System.DateTime> DataInizioValidita { get; set; }

        /// <summary>
        /// Data fine validità
        /// </summary>
        public Nullable<System.DateTime> DataFineValidita { get; set; }

        /// <summary>
        /// Numero riferimento della certificazione di esenzione (unico identificativo)
        /// </summary>
        public Nullable<int> NumeroAutorizzazione { get; set; }

        public EsenzionePersona()
        {
            // These two instances must be created before the CodiceEsenzione and CodiceDiagnosi
            // setters below run, because those setters write into them.
            this.Esenzione = new Esenzione();
            this.Diagnosi = new Diagnosi();

            // Goes through the delegating setter, so it overwrites the code on the Esenzione
            // created above. Its own constructor already left that code empty.
            this.CodiceEsenzione = string.Empty;
            this.CodiceDiagnosi = string.Empty;
            this.DataInizioValidita = null;
            this.DataFineValidita = null;
            this.NumeroAutorizzazione = null;
        }
    }
}
