// Stand-in for the MilleText PDF library's signature interfaces (MilleText.text.pdf.security):
// only the members that 061_FSEINI's signature containers implement or read.
using System.IO;

namespace MilleText.text.pdf.security
{
    /// <summary>Signs the byte range of a PDF and marks the signature dictionary.</summary>
    public interface IExternalSignatureContainer
    {
        byte[] Sign(Stream data);

        void ModifySigningDictionary(PdfDictionary signDic);
    }

    /// <summary>Signs a message with a private key held outside the library.</summary>
    public interface IExternalSignature
    {
        string GetHashAlgorithm();

        string GetEncryptionAlgorithm();

        byte[] Sign(byte[] message);
    }

    /// <summary>Names of the digest algorithms.</summary>
    public static class DigestAlgorithms
    {
        public const string SHA256 = "SHA-256";
        public const string SHA384 = "SHA-384";
        public const string SHA512 = "SHA-512";
    }
}
