/*
 * Prescription flags; None comes first, so default means no flag.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public enum PrescriptionFlag
    {
        None,
        Suggested,
        Hospitalization,
        Other
    }
}
