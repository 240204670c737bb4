/*
 * Adds NTCode and NTDescription, kept apart from the base CodeNT and DescriptionNT.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public class ObservationPrescriptionRow : PrescriptionRow
    {
        public string NTCode { get; set; }
        public string NTDescription { get; set; }    
    }
}
