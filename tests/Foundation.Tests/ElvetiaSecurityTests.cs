using System;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Security;
using Xunit;

namespace Foundation.Tests
{
    public class ElvetiaSecurityTests
    {
        // Self-signed test certificate (CN=Elvetia Test), public part only.
        const string TestCertDer =
            "MIICCjCCAXOgAwIBAgIULpBWEjBvWg0FSgJbCA3lvLVoNc0wDQYJKoZIhvcNAQELBQAwFzEVMBMGA1UEAwwMRWx2ZXRpYSBUZXN0MB4XDTI2MTIxMzEwNDI0NVoXDTM2MTIxMDEwNDI0NVowFzEVMBMGA1UEAwwMRWx2ZXRpYSBUZXN0MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC3I3qm4e1b23m8ezykLKm4pSUhP3PCc26DYel3fbicTADAHO9w4kjhpeV2mtLtjKHlC1/1lMPUwf2rwIYrZVHf940vGTkswvdljjLMdYqOIwASN/vJrBAqtKFYVtJrvOHACZL/UVUeA5uTkxkgjlOvFL/x1dP2+ZXLmgnP5CRYKwIDAQABo1MwUTAdBgNVHQ4EFgQUNih+6iW3ydBbUv8S8/i+Tn5fdHcwHwYDVR0jBBgwFoAUNih+6iW3ydBbUv8S8/i+Tn5fdHcwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOBgQCDUEp5JiRUSfn/yswIAmmNBn0Y8FP2DeolBqSuU3b9NKeIx8lqzDLh6tBmN8BPblO6ShBwFVeUHlPVLuIskChpWkYDvwvTc4ZyccgDgmnFcfH63Aw4lf2QG3YUyAXn81q4IzW/ErigmpQqcBW1DgDilAiyUSN+AEKIfbpcXkmq0w==";

        [Fact]
        public void MmfSharesTheStringUnderOneMapName()
        {
            string name = "elvsec_" + Guid.NewGuid().ToString("N") + ".pin";
            using (var writer = new MMF(name, 10000))
            using (var reader = new MMF(name, 10000))
            {
                writer.CreaFileMappatoInMemoria("ULTIMO_TENTATIVO");
                Assert.Equal("ULTIMO_TENTATIVO", reader.LeggiFileMappatoInMemoria());
            }
        }

        [Fact]
        public void IsolatedStoreReadsBackWhatWasWritten()
        {
            string file = "elvsec_" + Guid.NewGuid().ToString("N");
            IsolatedStore.writeToFile("<certs />", file);
            Assert.Equal("<certs />", IsolatedStore.readFromFile(file));
        }

        [Fact]
        public void CertificateIsFoundBySerialNumberUntilRemoved()
        {
            var cert = new X509Certificate2(Convert.FromBase64String(TestCertDer));
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            store.Close();
            try
            {
                Assert.Equal(cert.Thumbprint, CertificateManager.GetCertificateWithSerialNumber(cert.SerialNumber).Thumbprint);
            }
            finally
            {
                CertificateManager.RemoveCertificate(cert.SerialNumber);
            }
            Assert.Null(CertificateManager.GetCertificateWithSerialNumber(cert.SerialNumber));
        }

        [Fact]
        public void EveryPinFailureBecomesPinException()
        {
            var ex = Assert.Throws<PinException>(() => X509Certificate2Extension.SetPinForPrivateKey(null, "1234"));
            Assert.Equal("Pin Errato!", ex.Message);
            Assert.IsType<ArgumentNullException>(ex.InnerException);
        }
    }
}
