/*
 * Two locales, IT and DE, with IT as default zero.
 */
namespace RemoteServicesCommons.Models.IllnessCertificates
{
    public enum Locale
    {
        IT,
        DE
    }
}
