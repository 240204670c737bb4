using System;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe rappresentativa di un filtro sul paziente
    /// </summary>
    public class X1V1PatientQueryFilter
    {
        /// <summary>
        /// Identificativo persona  - Modificato per 1.7 Consolidamento Codice identificativo del paziente
        /// </summary>
        public Int64? IdPersona { get; set; }
        /// <summary>
        /// Id indice master person
        /// </summary>
        public string IdMaster { get; set; }
        /// <summary>
        /// Identificativo persona regionale
        /// </summary>
        public string IdRegionalePersona { get; set; }
        /// <summary>
        /// Cognome
        /// </summary>
        public string Cognome { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Sesso
        /// </summary>
        public string Sesso { get; set; }
        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? DataNascita { get; set; }
        /// <summary>
        /// Tessera sanitaria
        /// </summary>
        public string TesseraSanitaria { get; set; }
        /// <summary>
        /// Codice fiscale
        /// </summary>
        public string CodiceFiscale { get; set; }
        /// <summary>
        /// Codice interno comune di nascita
        /// </summary>
        public Int32? CodiceInternoComuneNascita { get; set; }
        /// <summary>
        /// CodiceSTP - 1.7 Introduzione codice STP
        /// </summary>
        public string CodiceSTP { get; set; }
        /// <summary>
        /// CodiceTEAM - 1.7 Introduzione dati TEAM
        /// </summary>
        public string CodiceTEAM { get; set; }

        /// <summary>
        /// Trasforma le informazioni di ricerca su paziente in un oggetto X1V1Patient
        /// </summary>
        /// <returns>Oggetto X1V1Patient</returns>
        internal X1V1Patient ConvertToX1V1Patient()
        {
            // Fields not copied from the filter keep the X1V1Patient defaults. Filter values are
            // copied as they are, so a null string here replaces the empty-string default.
            X1V1Patient patient = new X1V1Patient();

            patient.IdPersona = this.IdPersona;
            patient.IdMaster = this.IdMaster;
            patient.IdRegionalePersona = this.IdRegionalePersona;
            patient.Cognome = this.Cognome;
            patient.Nome = this.Nome;
            patient.Sesso = this.Sesso;
            patient.DataNascita = this.DataNascita;
            patient.TesseraSanitaria = this.TesseraSanitaria;
            patient.CodiceFiscale = this.CodiceFiscale;
            // This goes through the pass-through property and writes into the ComuneNascita object
            // that the X1V1Patient constructor creates.
            patient.CodiceInternoComuneNascita = this.CodiceInternoComuneNascita;
            // CodiceSTP and CodiceTEAM of the filter correspond to STP_Codice and TEAM_CIN on the
            // patient.
            patient.STP_Codice = this .CodiceSTP ;
            patient.TEAM_CIN = this.CodiceTEAM;

            return patient;
        }
    }
}
