// Stand-in for the Pkcs7SignatureGenerator library (PKCS#7/CMS signing with a key on a PKCS#11 smart
// card; no package registry serves it). Only the members PridaLix.ServiceConnector calls. The
// certificate helpers do their real work with BouncyCastle; the generator needs a card, and no card
// reader exists here, so opening it fails as it does when no token answers.
using System;
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.X509;

namespace Pkcs7SignatureGenerator
{
    public enum HashAlgorithm { SHA1, SHA256, SHA384, SHA512 }

    public enum SignatureScheme { RSASSA_PKCS1_v1_5, RSASSA_PSS }

    public enum OutputFormat { CMS, PKCS1 }

    public class Pkcs7SignatureGenerator : IDisposable
    {
        public Pkcs7SignatureGenerator(string libraryPath, string tokenSerial, string tokenLabel, string pin,
            string ckaLabel, string ckaId, HashAlgorithm hashAlgorithm, SignatureScheme signatureScheme)
        {
            throw new InvalidOperationException($"Token PKCS#11 non trovato (libreria {libraryPath}, serial {tokenSerial})");
        }

        public byte[] GetSigningCertificate() => throw new InvalidOperationException("Token PKCS#11 non disponibile");

        public List<byte[]> GetAllCertificates() => throw new InvalidOperationException("Token PKCS#11 non disponibile");

        public byte[] GenerateSignature(byte[] content, bool detached, X509Certificate signingCertificate, ICollection<X509Certificate> certPath)
            => throw new InvalidOperationException("Token PKCS#11 non disponibile");

        public void Logout() { }

        public void Dispose() { }
    }

    public static class CertUtils
    {
        public static X509Certificate ToBouncyCastleObject(byte[] certificate)
            => new X509CertificateParser().ReadCertificate(certificate);

        /// <summary>Chain from the signing certificate up through the issuers found among the others.</summary>
        public static ICollection<X509Certificate> BuildCertPath(byte[] signingCertificate, List<byte[]> otherCertificates, bool includeRoot)
        {
            var signing = ToBouncyCastleObject(signingCertificate);
            var others = (otherCertificates ?? new List<byte[]>()).Select(ToBouncyCastleObject).ToList();
            var path = new List<X509Certificate>();
            var current = signing;
            while (true)
            {
                if (current.IssuerDN.Equivalent(current.SubjectDN)) break;
                var issuer = others.FirstOrDefault(c => c.SubjectDN.Equivalent(current.IssuerDN) && !path.Contains(c));
                if (issuer == null) break;
                bool isRoot = issuer.IssuerDN.Equivalent(issuer.SubjectDN);
                if (isRoot && !includeRoot) break;
                path.Add(issuer);
                current = issuer;
            }
            return path;
        }
    }
}
