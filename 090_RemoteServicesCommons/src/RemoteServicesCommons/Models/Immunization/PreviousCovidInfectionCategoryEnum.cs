/*
 * NoInfection, ConfirmedInfection and NoInformation alias NONE, PRESENT and NOT_AVAILABLE
 * respectively.
 */
namespace RemoteServicesCommons.Models.Immunization
{
    public enum PreviousCovidInfectionCategoryEnum
    {
        NONE, PRESENT, NOT_AVAILABLE, NoInfection = NONE, ConfirmedInfection = PRESENT, NoInformation = NOT_AVAILABLE
    }
}
