/*
 * Loads certificates from files under the application base directory, keyed by file name; region
 * and asl arguments are ignored, and the overloads without a password call the one that loads with
 * no key flags. add and remove change nothing and report true. Serial-number lookups search the
 * current user's personal store instead.
 */
using log4net;
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace DAO_BASE
{
    internal class FileCertificateManager : ICertificateManager
    {
        #region ICertificateManager
        public X509Certificate2 getResourceForRegion(string keyName, string region)
        {
            return getResourceForAsl(keyName, region, null);
        }
        public X509Certificate2 getResourceForRegion(string keyName, string password, string region)
        {
            return getResourceForAsl(keyName, password, region, null);
        }
        public X509Certificate2 getResourceForNation(string keyName)
        {
            return getResourceForAsl(keyName, null, null);
        }
        public X509Certificate2 getResourceForNation(string keyName, string password)
        {
            return getResourceForAsl(keyName, password, null, null);
        }
        public X509Certificate2 getResourceForAsl(string keyName, string region, string asl)
        {
            // keyName is taken as a path relative to the base directory; a missing file logs a
            // warning and returns null instead of throwing.
            string certificatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, keyName);
            if (!File.Exists(certificatePath))
            {
                logger.Warn("File not found " + certificatePath);
                return null;
            }
            return new X509Certificate2(certificatePath);
        }
        public X509Certificate2 getResourceForAsl(string keyName, string password, string region, string asl)
        {
            string certificatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, keyName);
            if (!File.Exists(certificatePath))
            {
                logger.Warn("File not found " + certificatePath);
                return null;
            }
            // Loads the private key into the machine key set, marks it exportable and keeps it
            // persisted after the certificate object is released.
            return new X509Certificate2(certificatePath, password, X509KeyStorageFlags.MachineKeySet |
                                                                X509KeyStorageFlags.Exportable |
                                                                X509KeyStorageFlags.PersistKeySet);
        }
        public bool remove(string keyName, string region, string asl)
        {
            return true;
        }
        public bool add(string keyName, string region, string asl, X509Certificate2 value, bool replace = false)
        {
            return true;
        }
        /// <summary>
        /// The local-debug flag is ignored, and the search always uses the CurrentUser store.
        /// </summary>
        public X509Certificate2 getResourceFromStore(string SerialNumber, bool Cert_store_location_for_local_debug = false)
        {
            return getResourceFromStore(SerialNumber);
        }
        public X509Certificate2 getResourceFromStore(string SerialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            // validOnly false also returns expired or untrusted certificates; when several match,
            // only the first one found is returned.
            X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
            X509Certificate2 retValue = null;
            if (col.Count > 0)
            {
                X509Certificate2Enumerator enumerator = col.GetEnumerator();
                enumerator.MoveNext();
                retValue = enumerator.Current;

                logger.Info("Found " + retValue.SerialNumber + " " + retValue.FriendlyName);
            }
            else
            {
                logger.Warn("Not Found " + SerialNumber);
            }
            store.Close();
            return retValue;
        }
        #endregion ICertificateManager

        private static ILog logger = LogManager.GetLogger(typeof(FileCertificateManager));
    }
}
