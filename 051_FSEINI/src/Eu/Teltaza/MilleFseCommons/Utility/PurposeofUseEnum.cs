/*
 * Eight purposes of use; a field left unassigned defaults to TREATMENT.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum PurposeofUseEnum
    {
        TREATMENT,
        EMERGENCY,
        PUBEMERGENCY,
        SYSADMIN,
        PERSONAL,
        UPDATE,
        CONSENT,
        ADMINISTRATIVE
    }
}
