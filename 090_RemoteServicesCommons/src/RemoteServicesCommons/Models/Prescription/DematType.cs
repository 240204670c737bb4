/*
 * Four dematerialised prescription kinds, with WHITE as default zero value.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public enum DematType
    {
        WHITE,
        STANDARD,
        RED,
        WHITEIUP
    }
}
