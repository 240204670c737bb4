/*
 * Repeats the 22 members of ValutazionePaxlovid and adds cfMedico, codSpecializzazione, dataFine,
 * pdf, protocolloTransazione and timestamp, without inheriting from it. elencoFattoriRischio stays
 * a List<string> that is null until assigned.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class VisualizzaPrimaSchedaPaxlovid
    {
        public string assenzaGravidanza { get; set; }
        public string cfMedico { get; set; }
        public string cfMedicoAssist { get; set; }
        public string codSpecializzazione { get; set; }
        public string compromissioneEpatica { get; set; }
        public string compromissioneRenale { get; set; }
        /// <summary>
        /// Has no counterpart in ValutazionePaxlovid or FollowUpPaxlovid; like the other dates it
        /// is unparsed text.
        /// </summary>
        public string dataFine { get; set; }
        public string dataTestPositivo { get; set; }
        public string egfrDa30A60 { get; set; }
        public string egfrDa60 { get; set; }
        public List<string> elencoFattoriRischio { get; set; }
        public string emailMedico { get; set; }
        public string eta { get; set; }
        public string fattoriRischio { get; set; }
        public string gravidanza { get; set; }
        public string interazioniFarmacologiche { get; set; }
        public string kgAssistito { get; set; }
        public string metodoContraccettivo { get; set; }
        public string ospedalizzato { get; set; }
        public string ossigenoterapia { get; set; }
        public string pdf { get; set; }
        public string protocolloTransazione { get; set; }
        public string sintomi { get; set; }
        public string telMedicoAssist { get; set; }
        public string telefAssistito { get; set; }
        public string telefMedico { get; set; }
        public string testPositivo { get; set; }
        public string timestamp { get; set; }
    }
}
