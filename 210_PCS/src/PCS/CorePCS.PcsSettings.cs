using System;
using System.Linq;
using Hl7.Fhir.Model;

namespace PCS
{
    /// <summary>
    /// Added: members CorePCS.CarePlanSerialization and .DoNotPerformAndQuestionnaire call and no
    /// file holds. The care-plan settings and the three main-service codes are read from the
    /// region's "PCS" settings, as UpdatePAI reads "Location".
    /// </summary>
    public partial class CorePCS
    {
        private readonly CarePlanConfig _cr = new CarePlanConfig();

        private static string PcsSetting(string key) => Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PCS", key, ""));

        private static bool HasProcedureCode(object action, string key)
        {
            string code = (action as ServiceRequest)?.Code?.Coding.FirstOrDefault()?.Code;
            return !string.IsNullOrEmpty(code) && code == PcsSetting(key);
        }

        private static bool HasProcedureCodeOne(object action) => HasProcedureCode(action, "ServizioPrincipale1");

        private static bool HasProcedureCodeTwo(object action) => HasProcedureCode(action, "ServizioPrincipale2");

        private static bool HasProcedureCodeThree(object action) => HasProcedureCode(action, "ServizioPrincipale3");

        private static string GetMedicationCode(object action) => ((action as MedicationRequest)?.Medication as CodeableConcept)?.Coding.FirstOrDefault()?.Code;

        /// <summary>The care-plan template settings DoNotPerform reads.</summary>
        private class CarePlanConfig
        {
            public string template_eroganti_id => PcsSetting("template_eroganti_id");

            public string valore_ricovero => PcsSetting("valore_ricovero");
        }
    }
}
