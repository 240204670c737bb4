/*
 * Two string-only property bags with no logic: VaccinazioneDto carries one administration record
 * and FindVaccinazioneDto carries two search values.
 */
namespace WelvaVio 
{
    public class VaccinazioneDto
    {
        public string codFiscaleAssistito { get; set; }
        public string codFiscaleMedico { get; set; }
        public string codFiscaleAccompagnatore { get; set; }

        /// <summary>
        /// codMinsan, lotto and idFormulazione share their names with LottiVaccino properties.
        /// </summary>
        public string codMinsan { get; set; }

        public string lotto { get; set; }
        public string codTipSomministrazione { get; set; }
        /// <summary>
        /// Time and date are plain strings, so any text is accepted.
        /// </summary>
        public string oraSomministrazione { get; set; }
        public string codSitoInoculazione { get; set; }
        public string codModSomministrazione { get; set; }
        public string codCondizioneRischio { get; set; }
        public string codCategoriaRischio { get; set; }
        public string nota { get; set; }
        /// <summary>
        /// Flags are strings rather than bool.
        /// </summary>
        public string flgGravidanza { get; set; }
        public string emailAssistito { get; set; }

        public string dataSomministrazione { get; set; }

        public string flgConsenso { get; set; }

        public string idFormulazione { get; set; }
    }

        public class FindVaccinazioneDto
        {
            /// <summary>
            /// Spelled in full, unlike codFiscaleAssistito in VaccinazioneDto, so the names differ.
            /// </summary>
            public string codiceFiscaleAssistito { get; set; }

            public string codiceFiscaleMedico { get; set;}
        }
}
