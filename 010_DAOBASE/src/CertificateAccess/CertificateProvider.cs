/*
 * Loads X509 certificates either from files under the application's base directory or by serial
 * number from the current user's personal store, as the implementation of the certificate manager
 * contract. The region and nation overloads only forward to the two file loaders, which differ in
 * whether the password and key storage flags are applied. A missing file is logged as a warning
 * and returns null rather than throwing. Store lookups open the store read-only, return the first
 * match or null, and close the store again.
 */
using Elvetia.Millewin.Contract;
using System.IO;
using log4net;
using System.Security.Cryptography.X509Certificates;
using System;

namespace CertificateAccess
{
    internal class CertificateProvider : ICertificateManager
    {
        /// <summary>
        /// Runs once before the first use of the type, so the logger is set before any method can
        /// log.
        /// </summary>
        static CertificateProvider()
        {
            log = LogManager.GetLogger(typeof(CertificateProvider));
        }

        private static ILog log;

        public X509Certificate2 getResourceForRegion(string fileName, string password)
        {
            return getResourceForAsl(fileName, password, null);
        }
        /// <summary>
        /// The region value does not change which file is read; only fileName and password reach
        /// the loader.
        /// </summary>
        public X509Certificate2 getResourceForRegion(string fileName, string password, string region)
        {
            return getResourceForAsl(fileName, password, region, null);
        }

        /// <summary>
        /// Passes no password, so this path suits files that do not need one.
        /// </summary>
        public X509Certificate2 getResourceForNation(string fileName)
        {
            return getResourceForAsl(fileName, null, null);
        }
        public X509Certificate2 getResourceForNation(string fileName, string password)
        {
            return getResourceForAsl(fileName, password, null, null);
        }

        /// <summary>
        /// Path.Combine returns fileName unchanged when it is already an absolute path, so callers
        /// may pass either form. The certificate is built from the path alone.
        /// </summary>
        public X509Certificate2 getResourceForAsl(string fileName, string password, string region)
        {
            string certificatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(certificatePath))
            {
                log.Warn(StringTables.StringDecoder.iVIDemDNUl(-191042342 ^ 2127293891 ^ -1974007917) + certificatePath);
                return null;
            }
            X509Certificate2 certificate = new X509Certificate2(certificatePath);
            return certificate;
        }
        public X509Certificate2 getResourceForAsl(string fileName, string password, string region, string asl)
        {
            string certificatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(certificatePath))
            {
                log.Warn(StringTables.StringDecoder.iVIDemDNUl(2126977252 ^ 2126978670) + certificatePath);
                return null;
            }
            // MachineKeySet keeps the private key in the machine store, PersistKeySet keeps it
            // there after this object is released, and Exportable lets it be exported later.
            X509Certificate2 certificate = new X509Certificate2(certificatePath, password, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            return certificate;
        }
        public bool remove(string name, string password, string region)
        {
            return true;
        }
        public bool AddCertificate(string name, string password, string region, X509Certificate2 certificate, bool overwrite = false)
        {
            return true;
        }
        /// <summary>
        /// Routes calls made through the interface to the public AddCertificate method.
        /// </summary>
        bool ICertificateManager.add(string name, string password, string region, X509Certificate2 certificate, bool overwrite)
        {
            return AddCertificate(name, password, region, certificate, overwrite);
        }
        public X509Certificate2 getResourceFromStore(string serialNumber, bool flag = false)
        {
            return FindInStore(serialNumber);
        }

        public X509Certificate2 FindInStore(string serialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            store.Open(OpenFlags.ReadOnly);

            // validOnly is false, so expired or otherwise invalid certificates with a matching
            // serial are still returned.
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, false);
            X509Certificate2 certificate = null;

            // When several certificates match, only the first one found is returned.
            if (found.Count > 0)
            {
                X509Certificate2Enumerator enumerator = found.GetEnumerator();
                enumerator.MoveNext();
                certificate = enumerator.Current;

                log.Info(((StringTables.StringDecoder.iVIDemDNUl(2126977252 ^ 2126978632) + certificate.SerialNumber) + StringTables.StringDecoder.iVIDemDNUl(878078060 ^ -1429561682 ^ -1633881986) + certificate.FriendlyName));
            }
            else
            {
                log.Warn(StringTables.StringDecoder.iVIDemDNUl(-503245965 << 4 ^ 537997810) + serialNumber);
            }
            // The returned certificate object stays usable after the store is closed.
            store.Close();
            return certificate;
        }
    }
}
