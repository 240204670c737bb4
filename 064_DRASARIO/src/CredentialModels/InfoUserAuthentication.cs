using System;

namespace CredentialModels
{
    /// <summary>Cached QUAVETIA authentication of a user (saved encrypted by MmgServiceHelper).</summary>
    public class InfoUserAuthentication
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Mittente { get; set; }
        public string CertSerialNumber { get; set; }
        public DateTime CertNotBefore { get; set; }
        public DateTime CertNotAfter { get; set; }
        public DateTime ExpireDate { get; set; }
    }
}
