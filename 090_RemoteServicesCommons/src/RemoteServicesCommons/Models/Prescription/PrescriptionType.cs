/*
 * Two prescription kinds, with MEDICATION as the default zero value.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public enum PrescriptionType
    {
        MEDICATION,
        PROCEDURE
    }
}
