/*
 * Defines two classes, ValutazionePaxlovid and FollowUpPaxlovid, with the same 22 members declared
 * in different orders: twenty-one strings and elencoFattoriRischio as a List<string>. They share
 * no base type or interface, so a member added to one does not appear on the other. Each is nested
 * by its own wrapper next to a BaseRequest. VisualizzaPrimaSchedaPaxlovid repeats all 22 members
 * and adds six response fields.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class ValutazionePaxlovid
    {
        public string assenzaGravidanza { get; set; }
        public string cfMedicoAssist { get; set; }
        public string compromissioneEpatica { get; set; }
        public string compromissioneRenale { get; set; }
        public string dataTestPositivo { get; set; }
        public string egfrDa30A60 { get; set; }
        public string egfrDa60 { get; set; }
        /// <summary>
        /// Null until assigned; SchedaValutazioneNotaPaxl stores this data as a single string.
        /// </summary>
        public List<string> elencoFattoriRischio { get; set; }
        public string emailMedico { get; set; }
        /// <summary>
        /// Numeric-looking values such as eta and kgAssistito stay strings, so this type checks no
        /// range.
        /// </summary>
        public string eta { get; set; }
        public string fattoriRischio { get; set; }
        public string gravidanza { get; set; }
        public string interazioniFarmacologiche { get; set; }
        public string kgAssistito { get; set; }
        public string metodoContraccettivo { get; set; }
        public string ospedalizzato { get; set; }
        public string ossigenoterapia { get; set; }
        public string sintomi { get; set; }
        /// <summary>
        /// Sits beside telefMedico and telefAssistito; SchedaValutazioneNotaPaxl has no element for
        /// it.
        /// </summary>
        public string telMedicoAssist { get; set; }
        public string telefAssistito { get; set; }
        public string telefMedico { get; set; }
        public string testPositivo { get; set; }
    }

    /// <summary>
    /// Same members as ValutazionePaxlovid in another order; no shared type links the two, so
    /// copying between them goes property by property.
    /// </summary>
    public class FollowUpPaxlovid
    {
        public string dataTestPositivo { get; set; }
        /// <summary>
        /// Null until assigned, like the same list in ValutazionePaxlovid.
        /// </summary>
        public List<string> elencoFattoriRischio { get; set; }
        public string telefMedico { get; set; }
        public string emailMedico { get; set; }
        public string kgAssistito { get; set; }
        public string telefAssistito { get; set; }
        public string cfMedicoAssist { get; set; }
        public string telMedicoAssist { get; set; }
        public string eta { get; set; }
        public string testPositivo { get; set; }
        public string sintomi { get; set; }
        public string ospedalizzato { get; set; }
        public string ossigenoterapia { get; set; }
        public string compromissioneRenale { get; set; }
        public string compromissioneEpatica { get; set; }
        public string fattoriRischio { get; set; }
        public string interazioniFarmacologiche { get; set; }
        public string assenzaGravidanza { get; set; }
        public string gravidanza { get; set; }
        public string metodoContraccettivo { get; set; }
        public string egfrDa60 { get; set; }
        public string egfrDa30A60 { get; set; }
    }
}
