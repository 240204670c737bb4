using System;
namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe rappresentativa di una Nazione
    /// </summary>
    [Serializable]
    public class Nazione
    {
        /// <summary>
        /// CodiceinternoNazione
        /// </summary>
        public string CodiceinternoNazione = null;
        /// <summary>
        /// DescrizioneNazione
        /// </summary>
        public string DescrizioneNazione = String.Empty;
        /// <summary>
        /// IstatNazione
        /// </summary>
        public Int32? IstatNazione = null;
        /// <summary>
        /// DataInizioValidita
        /// </summary>
        public DateTime? DataInizioValidita = null;
        /// <summary>
        /// DataFineValidita
        /// </summary>
        public DateTime? DataFineValidita = null;
        /// <summary>
        /// FlagPaeseUE
        /// </summary>
        public string FlagPaeseUE = String.Empty;
    }
}
