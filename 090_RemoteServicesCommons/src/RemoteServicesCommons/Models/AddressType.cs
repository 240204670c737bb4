/*
 * Five address kinds, HOME through RESIDENCE, with HOME as default zero.
 */
namespace RemoteServicesCommons.Models
{
    public enum AddressType
    {
        HOME,
        WORK,
        TEMPORARY,
        DOMICILE,
        RESIDENCE
    }
}
