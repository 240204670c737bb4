// Stand-in for the Pkcs11Interop.X509Store library (no package registry serves it): the certificate
// store over a PKCS#11 smart-card library. Only the members PridaLix.ServiceConnector calls. No card
// reader exists here: a store opened on a PKCS#11 library that is not present lists no slots.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Net.Pkcs11Interop.X509Store
{
    public class Pkcs11X509StoreInfo { public string LibraryPath { get; internal set; } }
    public class Pkcs11SlotInfo { public string Description { get; internal set; } }
    public class Pkcs11TokenInfo
    {
        public bool Initialized { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string Label { get; internal set; }
    }
    public class Pkcs11X509CertificateInfo
    {
        public string Label { get; internal set; }
        public string Id { get; internal set; }
        public X509Certificate2 ParsedCertificate { get; internal set; }
    }

    public class GetPinResult
    {
        public GetPinResult(bool cancel, byte[] pin = null) { Cancel = cancel; Pin = pin; }
        public bool Cancel { get; }
        public byte[] Pin { get; }
    }

    public interface IPinProvider
    {
        GetPinResult GetTokenPin(Pkcs11X509StoreInfo storeInfo, Pkcs11SlotInfo slotInfo, Pkcs11TokenInfo tokenInfo);
        GetPinResult GetKeyPin(Pkcs11X509StoreInfo storeInfo, Pkcs11SlotInfo slotInfo, Pkcs11TokenInfo tokenInfo, Pkcs11X509CertificateInfo certificateInfo);
    }

    public class Pkcs11X509Certificate { public Pkcs11X509CertificateInfo Info { get; internal set; } }

    public class Pkcs11Token
    {
        public Pkcs11TokenInfo Info { get; internal set; }
        public List<Pkcs11X509Certificate> Certificates { get; } = new List<Pkcs11X509Certificate>();
    }

    public class Pkcs11Slot
    {
        public Pkcs11SlotInfo Info { get; internal set; }
        public Pkcs11Token Token { get; internal set; }
    }

    public class Pkcs11X509Store : IDisposable
    {
        public Pkcs11X509Store(string libraryPath, IPinProvider pinProvider)
        {
            if (string.IsNullOrEmpty(libraryPath)) throw new ArgumentNullException(nameof(libraryPath));
            if (pinProvider == null) throw new ArgumentNullException(nameof(pinProvider));
            Info = new Pkcs11X509StoreInfo { LibraryPath = libraryPath };
        }

        public Pkcs11X509StoreInfo Info { get; }

        /// <summary>No reader is attached on this machine, so no slot is found.</summary>
        public List<Pkcs11Slot> Slots { get; } = new List<Pkcs11Slot>();

        public void Dispose() { }
    }
}
