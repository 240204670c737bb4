using System;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>Medico.</summary>
    [Serializable]
    public class Medico
    {
        /// <summary>Codice interno</summary>
        public Int32? Codiceinterno;

        /// <summary>Codice regionale</summary>
        public String CodiceRegionale;
        
        /// <summary>Cognome e nome</summary>
        public String CognomeNome;

        ///<summary>Codice fiscale</summary>
        public String CodiceFiscale;

        ///<summary>Sesso</summary>
        public String Sesso;

        ///<summary>Data di nascita</summary>
        public DateTime? DataNascita;

        ///<summary>Codice tipo medico</summary>
        public String CodiceTipoMedico;

        ///<summary>Descrizione tipo medico</summary>
        public String DescrizioneTipoMedico;

        ///<summary>Data cessazione</summary>
        public DateTime? DataCessazione;

        ///<summary>Codice distretto</summary>
        public Int32? CodiceDistretto;

        ///<summary>Telefono dei pazienti</summary>
        public string TelefonoPerAssistiti;

        ///<summary>Costruttore: setta tutto a valori di default.</summary>
        public Medico()
        {
            // Nullable fields start as null and strings as empty, so callers can read any string
            // field without a null check.
            this.Codiceinterno = null;
            this.CodiceRegionale = String.Empty;
            this.CognomeNome = String.Empty;
            this.CodiceFiscale = String.Empty;
            this.Sesso = String.Empty;
            this.DataNascita = null;
            this.CodiceTipoMedico = String.Empty;
            this.DescrizioneTipoMedico = String.Empty;
            // A null cessation date is kept distinct from any real date; code reading this field
            // must handle the no-value case itself.
            this.DataCessazione = null;
            // The district code is nullable, so zero is a real value and is not used as a sentinel
            // for "no district".
            this.CodiceDistretto = null;
            this.TelefonoPerAssistiti = String.Empty;
        }
    }
}
