/*
 * None comes first, so default means no priority letter.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public enum Priority
    {
        None,
        U,
        B,
        D,
        P
    }
}
