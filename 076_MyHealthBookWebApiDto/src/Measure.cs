/*
 * Measure is the base for BMI, FC, FR, Glicemia and INR, and carries their GUID, DataRilevazione,
 * notes and reply fields. MeasureDto is separate: a flat object with CodiceFiscale and two flags,
 * not derived from Measure.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class Measure
    {
        #region Public Properties

        public string GUID { get; set; }

        public DateTime DataRilevazione { get; set; }

        public string Nota { get; set; }

        public string NotaMedico { get; set; }

        public DateTime? DataRisposta { get; set; }

        public bool? Accettata { get; set; }

        public bool Automisurazione { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets only these four fields. DataRisposta, Accettata and Automisurazione keep their
        /// current values, and the arguments are stored without checks.
        /// </summary>
        public void InitializeMeasure(DateTime datarilevazione, string guid, string nota, string notamedico)
        {
            GUID = guid;
            DataRilevazione = datarilevazione;
            Nota = nota;
            NotaMedico = notamedico;
        }

        public override string ToString()
        {
            // Returns Nota as is, so a measure with no note gives null.
            return Nota;
        }

        #endregion Public Methods
    }

    public class MeasureDto
    {
        #region Public Properties

        public string CodiceFiscale { get; set; }

        public bool Sincronizzazione { get; set; }

        public bool NonAccettate { get; set; }

        #endregion Public Properties
    }
}
