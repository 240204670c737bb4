/*
 * Two dispenser kinds, MMG and PLS, backed by the values 0 and 1.
 */
namespace RemoteServicesCommons.Models.Immunization
{
    public enum DispenserTypeEnum
    {
        MMG,
        PLS
    }
}
