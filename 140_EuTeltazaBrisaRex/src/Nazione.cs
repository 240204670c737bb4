using System;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>Nazione.</summary>
    [Serializable]
    public class Nazione
    {
        ///<summary>Codice interno della nazione</summary>
        public String CodiceinternoNazione;

        ///<summary>Descrizione della nazione</summary>
        public String DescrizioneNazione;

        ///<summary>Codice Istat della nazione</summary>
        public Int32? IstatNazione;

        ///<summary>Data inizio validita della nazione</summary>
        public DateTime? DataInizioValidita;

        ///<summary>Data fine validita della nazione</summary>
        public DateTime? DataFineValidita;

        /// <summary>Flag paese della Ue.</summary>
        public String FlagPaeseUE;

        /// <summary>Costruttore che setta tutto a valori di default.</summary>
        public Nazione()
        {
            // Unlike the other string fields, the internal nation code starts as null rather than
            // empty, so callers must null-check it before string operations.
            this.CodiceinternoNazione = null;
            this.DescrizioneNazione = String.Empty;
            // The Istat code stays null until assigned; zero is not used to mean "unset".
            this.IstatNazione = null;
            this.DataInizioValidita = null;
            this.DataFineValidita = null;
            this.FlagPaeseUE = String.Empty;
        }
    }
}
