/*
 * Holds one comune record: codes, a description, validity dates, region and province codes, and
 * two flags. These are plain get/set properties over private fields with no validation or
 * cross-field checks. The constructor starts the numeric codes and dates as null and the public
 * text fields as empty strings, so readers of those strings get "" rather than null. With
 * [Serializable], runtime serialization stores these private fields directly.
 */
namespace Eu.Teltaza.BrisaRex
{
    using System;

    /// <summary>
    /// Class that implements a comune of the XTYPE_X1V1_COMUNE type
    /// </summary>
    [Serializable]
    public class Comune_IG
    {
        /// <summary>
        /// Nullable, so an absent code stays null instead of reading as 0; the constructor sets it
        /// to null.
        /// </summary>
        private Int32? codiceInternoComune;
        private Int32? istatComune;
        private String codiceCatastale;
        /// <summary>
        /// Reached only through the private CodiceDistretto property, so code outside the class
        /// cannot read or set it. The constructor does not assign it, so it stays null.
        /// </summary>
        private String codiceDistretto;
        private String descrizioneComune;
        /// <summary>
        /// The validity bounds are stored as given; nothing here checks that the start comes before
        /// the end.
        /// </summary>
        private DateTime? dataInizioValidita;
        private DateTime? dataFineValidita;
        private Int32? codiceRegione;
        private String codiceProvincia;
        private String flagComuneStatoEstero;
        private String flagStatoEsteroUE;

        /// <summary>
        /// CodiceInternoComune.
        /// </summary>
        public Int32? CodiceInternoComune
        {
            get { return this.codiceInternoComune; }

            set { this.codiceInternoComune = value; }
        }

        /// <summary>
        /// IstatComune.
        /// </summary>
        public Int32? IstatComune
        {
            get { return this.istatComune; }

            set { this.istatComune = value; }
        }

        /// <summary>
        /// CodiceCatastale.
        /// </summary>
        public String CodiceCatastale
        {
            get { return this.codiceCatastale; }

            set { this.codiceCatastale = value; }
        }

        /// <summary>
        /// CodiceDistretto.
        /// </summary>
        private String CodiceDistretto
        {
            get { return this.codiceDistretto; }

            set { this.codiceDistretto = value; }
        }

        /// <summary>
        /// DescrizioneComune.
        /// </summary>
        public String DescrizioneComune
        {
            get { return this.descrizioneComune; }

            set { this.descrizioneComune = value; }
        }

        /// <summary>
        /// DataInizioValidita.
        /// </summary>
        public DateTime? DataInizioValidita
        {
            get { return this.dataInizioValidita; }

            set { this.dataInizioValidita = value; }
        }

        /// <summary>
        /// DataFineValidita.
        /// </summary>
        public DateTime? DataFineValidita
        {
            get { return this.dataFineValidita; }

            set { this.dataFineValidita = value; }
        }

        /// <summary>
        /// CodiceRegione.
        /// </summary>
        public Int32? CodiceRegione
        {
            get { return this.codiceRegione; }

            set { this.codiceRegione = value; }
        }

        /// <summary>
        /// CodiceProvincia.
        /// </summary>
        public String CodiceProvincia
        {
            get { return this.codiceProvincia; }

            set { this.codiceProvincia = value; }
        }

        /// <summary>
        /// FlagComuneStatoEstero.
        /// </summary>
        public String FlagComuneStatoEstero
        {
            get { return this.flagComuneStatoEstero; }

            set { this.flagComuneStatoEstero = value; }
        }

        /// <summary>
        /// FlagStatoEsteroUE.
        /// </summary>
        public String FlagStatoEsteroUE
        {
            get { return this.flagStatoEsteroUE; }

            set { this.flagStatoEsteroUE = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Comune_IG()
        {
            // Assigns through the properties, and each public property gets an explicit starting
            // value here.
            this.CodiceInternoComune = null;
            this.IstatComune = null;
            this.CodiceCatastale = String.Empty;
            this.DescrizioneComune = String.Empty;
            this.DataInizioValidita = null;
            this.DataFineValidita = null;
            this.CodiceRegione = null;
            this.CodiceProvincia = String.Empty;
            this.FlagComuneStatoEstero = String.Empty;
            this.FlagStatoEsteroUE = String.Empty;
        }
    }
}
