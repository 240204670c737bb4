// Members of JwtTokenMELSARIX.cs's partial classes that are not in the repo, written from their
// callers: the CAdES detached signature of the signature containers (BouncyCastle, or .NET SignedCms
// when the key stays in CNG), SignerHelper.SignPdfAuto and SignPdfWithExternalCades (on PDFsharp), and
// the sign-token overload that MilleFSE.GetSignJwtToken calls with the CommonUtils service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Eu.Teltaza.MilleCommons.Utility;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;

namespace MilleFSE
{
    partial class JwtTokenMELSARIX
    {
        /// <summary>Maps the gateway service onto the token's service: replace and delete
        /// carry their own purpose of use, everything else creates.</summary>
        public String GetSignToken(CommonUtils.Utils.FSEINI.ServiceEnum service, string senderRegion, string senderAsl, (string, string, string) senderApp, string patientId, string documentType, byte[] documentData)
        {
            ServiceEnum tokenService = service == CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE ? ServiceEnum.SostituisciDocumento
                : service == CommonUtils.Utils.FSEINI.ServiceEnum.DELETE ? ServiceEnum.AnnullaDocumento
                : ServiceEnum.CreaDocumento;
            return GetSignToken(tokenService, senderRegion, senderAsl, senderApp, patientId, documentType, documentData);
        }
    }

    partial class ExternalCadesSignatureContainerCng
    {
        private IEnumerable<Org.BouncyCastle.X509.X509Certificate> _intermediates;

        private static byte[] CreateCadesSignatureWithCngManual(byte[] message, X509Certificate2 cert, RSA cngRsa, IEnumerable<Org.BouncyCastle.X509.X509Certificate> intermediates)
        {
            var cms = new SignedCms(new ContentInfo(message), true);
            var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, cert) { DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1") };
            foreach (var ic in intermediates ?? Enumerable.Empty<Org.BouncyCastle.X509.X509Certificate>())
            {
                signer.Certificates.Add(new X509Certificate2(ic.GetEncoded()));
            }
            cms.ComputeSignature(signer);
            return cms.Encode();
        }
    }

    partial class ExternalCadesSignatureContainer
    {
        private IEnumerable<Org.BouncyCastle.X509.X509Certificate> _intermediates;

        private static byte[] CreateCadesSignature(byte[] message, X509Certificate2 cert, AsymmetricKeyParameter privateKey, IEnumerable<Org.BouncyCastle.X509.X509Certificate> intermediates)
        {
            var bcCert = DotNetUtilities.FromX509Certificate(cert);
            var generator = new CmsSignedDataGenerator();
            generator.AddSigner(privateKey, bcCert, CmsSignedGenerator.DigestSha256);
            var certs = new List<Org.BouncyCastle.X509.X509Certificate> { bcCert };
            certs.AddRange(intermediates ?? Enumerable.Empty<Org.BouncyCastle.X509.X509Certificate>());
            generator.AddCertificates(CollectionUtilities.CreateStore(certs));
            return generator.Generate(new CmsProcessableByteArray(message), false).GetEncoded();
        }
    }

    static partial class SignerHelper
    {
        /// <summary>
        /// Signs with the PKCS#12 when one is given (its password is in the paired .dat,
        /// encrypted with GetKey), otherwise with the certificate's own private key.
        /// </summary>
        internal static byte[] SignPdfAuto(byte[] pdfByteArray, X509Certificate2 padesCertificate, byte[] padesP12, byte[] padesDat)
        {
            if (padesP12 != null && padesDat != null)
            {
                string pass = Crypto.Decrypt(System.Text.Encoding.UTF8.GetString(padesDat), GetKey(), false);
                return SignPdfByPfx(pdfByteArray, padesP12, pass);
            }
            if (padesCertificate == null) throw new ArgumentNullException(nameof(padesCertificate));
            AsymmetricKeyParameter key = TryGetBcPrivateKeyFromCert(padesCertificate);
            return SignPdfWithExternalCades(pdfByteArray, padesCertificate, key, CertChain.BuildFromStores(padesCertificate).ToList());
        }

        /// <summary>
        /// Embeds in the PDF the CAdES detached signature that ExternalCadesSignatureContainer builds over
        /// the signed byte range, through PDFsharp's signature handler (an invisible signature field on the
        /// first page; PDFsharp writes the signature dictionary itself, with SubFilter adbe.pkcs7.detached).
        /// The chain's certificates other than the leaf travel in the signature.
        /// </summary>
        private static byte[] SignPdfWithExternalCades(byte[] pdfByteArray, X509Certificate2 leaf, AsymmetricKeyParameter privateKey, IList<Org.BouncyCastle.X509.X509Certificate> chain)
        {
            var bcLeaf = DotNetUtilities.FromX509Certificate(leaf);
            var container = new ExternalCadesSignatureContainer(leaf, privateKey, chain.Where(c => !c.Equals(bcLeaf)).ToList());
            using (var document = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(pdfByteArray), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify))
            using (var signed = new MemoryStream())
            {
                PdfSharp.Pdf.Signatures.DigitalSignatureHandler.ForDocument(document, new ContainerSigner(container, leaf), new PdfSharp.Pdf.Signatures.DigitalSignatureOptions());
                document.Save(signed, false);
                return signed.ToArray();
            }
        }

        /// <summary>PDFsharp's signer over a signature container; the room kept for the signature is the
        /// size of a signature of nothing, with some to spare.</summary>
        private sealed class ContainerSigner : PdfSharp.Pdf.Signatures.IDigitalSigner
        {
            private readonly MilleText.text.pdf.security.IExternalSignatureContainer _container;
            private readonly X509Certificate2 _leaf;

            public ContainerSigner(MilleText.text.pdf.security.IExternalSignatureContainer container, X509Certificate2 leaf)
            {
                _container = container;
                _leaf = leaf;
            }

            public string CertificateName => _leaf.GetNameInfo(X509NameType.SimpleName, false);

            public Task<int> GetSignatureSizeAsync() => Task.FromResult(_container.Sign(new MemoryStream()).Length + 1024);

            /// <summary>PDFsharp's ranged stream throws on CanSeek, which Stream.CopyTo asks: the range is read
            /// here, from its start.</summary>
            public Task<byte[]> GetSignatureAsync(Stream stream)
            {
                var range = new byte[stream.Length];
                stream.Position = 0;
                for (int read = 0, n; read < range.Length && (n = stream.Read(range, read, range.Length - read)) > 0; read += n) { }
                return Task.FromResult(_container.Sign(new MemoryStream(range)));
            }
        }
    }
}
