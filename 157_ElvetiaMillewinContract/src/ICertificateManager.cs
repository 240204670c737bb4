/*
 * Declares lookup of X509Certificate2 values by key name at three scopes: by asl within a region,
 * by region, and national. Each scope has a second overload that adds a password. add and remove
 * work only at the asl scope and take all three keys. getResourceFromStore instead looks a
 * certificate up by serial number.
 */
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.Millewin.Contract
{
    public interface ICertificateManager
    {
        X509Certificate2 getResourceForAsl(string keyName, string region, string asl);

        X509Certificate2 getResourceForAsl(string keyName, string password, string region, string asl);

        X509Certificate2 getResourceForRegion(string keyName, string region);

        X509Certificate2 getResourceForRegion(string keyName, string password, string region);

        X509Certificate2 getResourceForNation(string keyName);

        X509Certificate2 getResourceForNation(string keyName, string password);

        bool remove(string keyName, string region, string asl);

        bool add(string keyName, string region, string asl, X509Certificate2 value, bool replace = false);

        X509Certificate2 getResourceFromStore(string SerialNumber, bool Cert_store_location_for_local_debug = false);
    }
}
