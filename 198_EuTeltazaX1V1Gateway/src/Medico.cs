using System;
namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe rappresentativa di un Medico
    /// </summary>
    [Serializable]
    public class Medico
    {
        /// <summary>
        /// Cognome
        /// </summary>
        public string Cognome { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// CognomeNome
        /// </summary>
        internal string CognomeNome;
        /// <summary>
        /// CodiceInterno
        /// </summary>
        public Int32? Codiceinterno = null;
        /// <summary>
        /// CodiceRegionale
        /// </summary>        
        public string CodiceRegionale = String.Empty;
        /// <summary>
        /// CodiceFiscale
        /// </summary>
        public string CodiceFiscale = String.Empty;
        /// <summary>
        /// Sesso
        /// </summary>
        public string Sesso = String.Empty;
        /// <summary>
        /// DataNascita
        /// </summary>
        public DateTime? DataNascita = null;
        /// <summary>
        /// CodiceTipoMedico
        /// </summary>
        public string CodiceTipoMedico = String.Empty;
        /// <summary>
        /// DescrizioneTipoMedico
        /// </summary>
        public string DescrizioneTipoMedico = String.Empty;
        /// <summary>
        /// DataCessazione
        /// </summary>
        public DateTime? DataCessazione = null;
        /// <summary>
        /// CodiceDistretto
        /// </summary>
        public Int32? CodiceDistretto = null;
        /// <summary>
        /// TelefonoPerAssistiti
        /// </summary>
        public string TelefonoPerAssistiti = String.Empty;
    }
}
