/*
 * Eight patient category codes, with SSN as default zero value.
 */
namespace RemoteServicesCommons.Models
{
    public enum PatientCategory
    {
        SSN, EE, UE, NA, ND, NE, NX, ST
    }

    
}
