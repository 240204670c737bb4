/*
 * Eight qualification codes, with MMG as the default zero value.
 */
namespace RemoteServicesCommons.Models
{
    public enum QualificationType
    {
        MMG,
        PLS,
        MCA,
        MSP,
        MSA,
        MTI,
        MSZ,
        MKA
    }
}
