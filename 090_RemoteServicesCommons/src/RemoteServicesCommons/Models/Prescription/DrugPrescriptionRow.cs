/*
 * Each property here reuses a name from PrescriptionRow and hides the base one, so code holding
 * this as PrescriptionRow reads separate values.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public class DrugPrescriptionRow : PrescriptionRow
    {
        public string EqualityGroupCode { get; set; }
        public string EqualityGroupDescription { get; set; }
        public string AIFANote { get; set; }
        public string ReplaceableCode { get; set; }
        public string ReplaceableReason { get; set; }
        public string Dosage { get; set; }
    }
}
