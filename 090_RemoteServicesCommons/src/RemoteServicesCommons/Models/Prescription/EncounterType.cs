/*
 * Two encounter kinds, with InOffice as the default zero value.
 */
namespace RemoteServicesCommons.Models.Prescription
{
    public enum EncounterType
    {
        InOffice,
        Domiciliar
    }
}
