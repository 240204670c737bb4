/*
 * Holds one municipality record as a serializable data object: nullable numeric codes, text codes
 * and flags, a description and a validity date range, each exposed through a get/set property with
 * no checks. The constructor starts the numbers and dates as null and most text fields as empty
 * strings, so "not set" reads as null for numbers and dates but as empty for that text.
 */
using System;
using It.Eim.Logging;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Binary-style serialization of this type works on the private fields, so renaming or retyping
    /// a field changes the serialized shape.
    /// </summary>
    [Serializable]
    public class Comune
    {
        private int? codiceInternoComune;
        private int? istatComune;
        private String codiceCatastale;
        private String codiceDistretto;
        private String descrizioneComune;
        /// <summary>
        /// No code here checks that the start date comes before the end date, and a missing bound
        /// simply stays null.
        /// </summary>
        private DateTime? dataInizioValidita;
        private DateTime? dataFineValidita;
        private int? codiceRegione;
        private String codiceProvincia;
        private String flagComuneStatoEstero;
        private String flagStatoEsteroUE;

        public Int32? CodiceInternoComune
        {
            get { return codiceInternoComune; }
            set { codiceInternoComune = value; }
        }

        public Int32? IstatComune
        {
            get { return istatComune; }
            set { istatComune = value; }
        }

        public String CodiceCatastale
        {
            get { return codiceCatastale; }
            set { codiceCatastale = value; }
        }

        /// <summary>
        /// Unlike the others this property is private, so only code inside this class can read or
        /// set it.
        /// </summary>
        private String CodiceDistretto
        {
            get { return codiceDistretto; }
            set { codiceDistretto = value; }
        }

        public String DescrizioneComune
        {
            get { return descrizioneComune; }
            set { descrizioneComune = value; }
        }

        public DateTime? DataInizioValidita
        {
            get { return dataInizioValidita; }
            set { dataInizioValidita = value; }
        }

        public DateTime? DataFineValidita
        {
            get { return dataFineValidita; }
            set { dataFineValidita = value; }
        }

        public Int32? CodiceRegione
        {
            get { return codiceRegione; }
            set { codiceRegione = value; }
        }

        public String CodiceProvincia
        {
            get { return codiceProvincia; }
            set { codiceProvincia = value; }
        }

        public String FlagComuneStatoEstero
        {
            get { return flagComuneStatoEstero; }
            set { flagComuneStatoEstero = value; }
        }

        public String FlagStatoEsteroUE
        {
            get { return flagStatoEsteroUE; }
            set { flagStatoEsteroUE = value; }
        }

        public Comune()
        {
            CodiceInternoComune = null;
            IstatComune = null;
            // A new instance therefore returns "" rather than null from these getters, but
            // codiceDistretto is not set here and keeps its default null.
            CodiceCatastale = String.Empty;
            DescrizioneComune = String.Empty;
            DataInizioValidita = null;
            DataFineValidita = null;
            CodiceRegione = null;
            CodiceProvincia = String.Empty;
            FlagComuneStatoEstero = String.Empty;
            FlagStatoEsteroUE = String.Empty;
        }
    }
}
