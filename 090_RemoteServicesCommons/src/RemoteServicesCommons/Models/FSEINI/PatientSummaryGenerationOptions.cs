/*
 * Seven independent flags, each false on a new instance, each naming a data group to add to a
 * patient summary.
 */
namespace RemoteServicesCommons.Models.FSEINI
{
    public class PatientSummaryGenerationOptions
    {
        public bool AddContractsData { get; set; }
        public bool AddAllergiesData { get; set; }
        public bool AddMedicationsData { get; set; }
        public bool AddProceduresData { get; set; }
        public bool AddConditionsData { get; set; }
        public bool AddVitalSignsData { get; set; }
        public bool AddImmunizationsData { get; set; }
    }
}
