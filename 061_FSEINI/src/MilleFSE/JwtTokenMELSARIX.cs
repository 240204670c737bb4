/*
 * Builds signed JWTs and signs PDFs for document services, using certificates that come from PFX
 * bytes or Windows stores. JwtTokenMELSARIX caches one token and rebuilds it through CreateJwt
 * when it is blank or expired. An auth token carries only standard claims, while a signature token
 * also carries sender, patient, action and document-hash claims. SignPdfByPfx loads a PFX and
 * converts its RSA key to a BouncyCastle key. It orders the certificate chain with the leaf first
 * and passes both to a CAdES detached container, whose Sign buffers the PDF byte ranges and
 * returns the signature.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using CommonUtils.Utils;
using System.IO;
using System.Security.Cryptography;
using MilleText.text.pdf;
using MilleText.text.pdf.security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1;

using CommonUtils.Utils.FSEINI;
using System.Security.Cryptography.X509Certificates;

namespace MilleFSE
{
    partial class JwtTokenMELSARIX
    {
        /// <summary>
        /// Cached compact JWT shared by GetAuthToken and GetSignToken; whichever runs first while
        /// it is blank or expired decides its content.
        /// </summary>
        string Token { get; set; }
        string Subject { get; set; }
        string Audience { get; set; }
        X509Certificate2 SignCertificate { get; }
        /// <summary>
        /// Only stores the inputs; no token is built until one of the getters is called.
        /// </summary>
        public JwtTokenMELSARIX(string subject,
                       string audience,
                       X509Certificate2 signCertificate)
        {
            Subject = subject;
            Audience = audience;
            SignCertificate = signCertificate;
        }
        /// <summary>
        /// Returns the cached Token while it is non-blank and its exp is not yet past; otherwise
        /// creates an auth token, caches it and returns it.
        /// </summary>
        public String GetAuthToken()
        {
            if (string.IsNullOrWhiteSpace(Token) || !Token.IsValid())
            {
                Token = JwtTokenMELSARIX.CreateJwt(TokenEnum.Auth, Subject, Audience, SignCertificate);
            }
            return Token;
        }
        /// <summary>
        /// Same caching rule as GetAuthToken, so the document arguments are used only when a new
        /// token has to be built.
        /// </summary>
        public String GetSignToken(ServiceEnum service,string senderRegion, string senderAsl, (string, string, string) senderApp, string patientId, string documentType , byte[] documentData)
        {
            if (string.IsNullOrWhiteSpace(Token) || !Token.IsValid())
            {
                Token = JwtTokenMELSARIX.CreateJwt(TokenEnum.Signature, Subject, Audience, SignCertificate,service,senderRegion,senderAsl, senderApp,patientId,documentType,documentData);
            }
            return Token;
        }
        /// <summary>
        /// Signs with the certificate's private key using RS256, putting the certificate's base64
        /// DER in the x5c header. The optional parameters matter only for TokenEnum.Signature. Any
        /// exception is rethrown to the caller.
        /// </summary>
        public static String CreateJwt(TokenEnum type, string subject, string audience, X509Certificate2 signCertificate, ServiceEnum service = ServiceEnum.CreaDocumento, string senderRegion=null,string senderAsl = null, (string,string,string) senderApp = default((string, string, string)) ,string patientId=null, string documentType = null, byte[] documentData=null)
        {
            String result = String.Empty;
            try
            {
                var signCred = new SigningCredentials(new X509SecurityKey(signCertificate), SecurityAlgorithms.RsaSha256Signature, SecurityAlgorithms.RsaSha256Signature);
                var x5c = Convert.ToBase64String(signCertificate.Export(X509ContentType.Cert));
                var header = new JwtHeader(signCred)
                {
                    {"x5c", new[] {x5c}}
                };
                // Sets the header algorithm name explicitly to the JWT short form, overwriting the
                // value derived from the signing credentials.
                header["alg"] = "RS256";
                var payload = new JwtPayload();
                // ToUnixTimeSeconds counts from the epoch in UTC, so the local offset of Now does
                // not change the value.
                var nowUtc = DateTimeOffset.Now.ToUnixTimeSeconds();
                // 28800 seconds is 8 hours; for example, nowUtc 1,000,000 gives exp 1,028,800. nbf
                // and iat both equal nowUtc.
                var expiryUtc = nowUtc + 28800L;  //8h
                // iss is "auth:" or "integrity:" followed by the certificate's simple name, so the
                // two token types differ by issuer prefix.
                var claims = new Dictionary<string, object>
                {
                    {"iss", ((type.Equals(TokenEnum.Auth)) ? "auth:" : "integrity:")+signCertificate.GetNameInfo(X509NameType.SimpleName, false)},
                    {"nbf", nowUtc},
                    {"iat", nowUtc},
                    {"exp", expiryUtc},
                    {"jti", Guid.NewGuid().ToString()},
                    {"sub", subject},
                    {"aud", audience}
                };

                claims.ToList().ForEach(c => payload.Add(c.Key, c.Value));

                // The extra claims are added only for signature tokens.
                if (type.Equals(TokenEnum.Signature))
                {
                    // purpose_of_use is AGGDC for SostituisciDocumento and AnnullaDocumento and
                    // EROGAZEROG otherwise. action_id is DELE for AnnullaDocumento, UPDT for
                    // SostituisciDocumento and CREA for every other service. attachment_hash is
                    // the lowercase SHA-256 hex of documentData, or null when no data is given.
                    var signatureClaims = new Dictionary<string, object>
                {
                    {"subject_organization_id", senderRegion},
                    {"subject_organization", MilleFSE.REGION_NAMES[senderRegion] },
                    {"locality", senderAsl },
                    {"subject_role", "APR"},
                    {"person_id", patientId},
                    {"patient_consent", true},
                    {"resource_hl7_type", documentType },
                    {"purpose_of_use", ((service.Equals(ServiceEnum.SostituisciDocumento) || service.Equals(ServiceEnum.AnnullaDocumento)) ? (string.Format("{0}", PurposeofUseEnum.AGGDC)) : ( string.Format("{0}", PurposeofUseEnum.EROGAZEROG)))},
                    {"action_id", (service.Equals(ServiceEnum.AnnullaDocumento) ? (string.Format("{0}", ActionIdEnum.DELE)) : service.Equals(ServiceEnum.SostituisciDocumento) ? (string.Format("{0}", ActionIdEnum.UPDT)) : (string.Format("{0}", ActionIdEnum.CREA)) )},
                    {"attachment_hash", documentData!=null ? documentData.Hash():null },
                    {"subject_application_id", senderApp.Item1},
                    {"subject_application_vendor", senderApp.Item2},
                    {"subject_application_version",senderApp.Item3 }
                };
                    signatureClaims.ToList().ForEach(c => payload.Add(c.Key, c.Value));
                    String info1 = JsonConvert.SerializeObject(claims);
                    String info2 = JsonConvert.SerializeObject(signatureClaims);
                }
                var secToken = new JwtSecurityToken(header, payload);
                // WriteToken signs header and payload with the credentials and yields the
                // three-part dot-separated string.
                result = new JwtSecurityTokenHandler().WriteToken(secToken);
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return result;
        }
    }
    static class ExtensionMethods
    {
        /// <summary>
        /// Parses the token without checking its signature and compares its exp, converted to local
        /// time, with local now. Any string that cannot be parsed counts as invalid.
        /// </summary>
        internal static bool IsValid(this string token)
        {
            try
            {
                var secToken = new JwtSecurityToken(token);
                var exp = secToken.ValidTo;
                var expLocal = exp.ToLocalTime() >= DateTime.Now;
                return expLocal;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the 64-character lowercase hex SHA-256 of data. For example, the bytes AB-CD
        /// from BitConverter become "abcd" after the dashes are removed and the text is lowercased.
        /// </summary>
        internal static string Hash(this byte[] data)
        {
            try
            {
                byte[] result;
                using (var shaM = new SHA256Managed())
                {
                    result= shaM.ComputeHash(data);
                }
                return BitConverter.ToString(result).Replace("-", String.Empty).ToLower();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
    static partial class SignerHelper
    {
        internal static byte[] SignPdfByPfx(byte[] pdfByteArray,byte[] pfxBytes,string pfxPassword)
        {
            // The Exportable flag is what lets GetKeyPair below read the private key out as
            // parameters. MachineKeySet and PersistKeySet keep the imported key in the machine key
            // store.
            var leaf = new X509Certificate2(pfxBytes, pfxPassword,
                X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);

            RSA rsa = leaf.GetRSAPrivateKey();
            AsymmetricKeyParameter privateKeyParameters = DotNetUtilities.GetKeyPair(rsa).Private;

            // dal PFX: certificati della catena (esclusa la root self-signed)
            var store = PfxChain.BuildFromPkcs12(pfxBytes, pfxPassword);
            var certChain = store?.ToList() ?? new List<Org.BouncyCastle.X509.X509Certificate>();
            var certBcLeaf = DotNetUtilities.FromX509Certificate(leaf);
            // Makes sure the leaf is first. For example, a PFX chain of [intermediate] with no
            // leaf becomes [leaf, intermediate]; any entry whose subject equals the leaf's is
            // dropped before the insert.
            if (certChain.Count == 0 || !certChain[0].SubjectDN.Equivalent(certBcLeaf.SubjectDN))
            {
                certChain = certChain.Where(c => !c.SubjectDN.Equivalent(certBcLeaf.SubjectDN)).ToList();
                certChain.Insert(0, certBcLeaf);
            }
            // The issuer is matched by text, and each selected certificate is appended only if no
            // certificate with the same subject is already in the chain.
            var forcedInter = IntermediatesSelector.GetForcedIntermediatesForIssuer(leaf.Issuer);
            if (forcedInter != null && forcedInter.Count > 0)
            {
                // assicura presenza
                foreach (var ic in forcedInter)
                {
                    if (!certChain.Any(x => x.SubjectDN.Equivalent(ic.SubjectDN)))
                        certChain.Add(ic);
                }
            }
            return SignPdfWithExternalCades(pdfByteArray, leaf, privateKeyParameters,certChain);
        }
        /// <summary>
        /// Tries to get a BouncyCastle private key and turns each non-exportable case into
        /// NotSupportedException. A non-exportable RSACng key fails at step 1. A
        /// CryptographicException in step 2 fails at once, while any other exception falls through
        /// to step 3.
        /// </summary>
        private static AsymmetricKeyParameter TryGetBcPrivateKeyFromCert(X509Certificate2 cert)
        {
            var rsa = cert.GetRSAPrivateKey();
            if (rsa == null) throw new NotSupportedException("Certificato senza chiave privata RSA.");

            // 1) RSACng
            var cng = rsa as RSACng;
            if (cng != null)
            {
                try
                {
                    // The NotSupportedException thrown here is not a CryptographicException, so it
                    // leaves the method instead of being caught below.
                    if ((cng.Key.ExportPolicy & CngExportPolicies.AllowExport) == 0)
                        throw new NotSupportedException("Chiave CNG non esportabile (smartcard/RSACng). Usa la firma esterna CNG.");
                }
                catch (CryptographicException)
                {
                    throw new NotSupportedException("Chiave CNG non esportabile (smartcard/RSACng). Usa la firma esterna CNG.");
                }
            }

            // 2) CAPI o Cng generico: alcuni provider non supportano export, quindi protezione
            try
            {
                // Alcuni provider sollevano qui "Key not valid for use"
                var kp = DotNetUtilities.GetKeyPair(rsa);
                return kp.Private; // RsaPrivateCrtKeyParameters atteso
            }
            catch (CryptographicException)
            {
                throw new NotSupportedException("Chiave non esportabile (smartcard). Usa la firma esterna CNG.");
            }
            catch
            {
                // ignora e prova l'ultima estrazione diretta
            }

            // 3) Ultima chance: estrazione parametri RSA diretti
            var rcsp = rsa as RSACryptoServiceProvider;
            if (rcsp != null)
            {
                try
                {
                    // As in step 1, this NotSupportedException propagates past the
                    // CryptographicException handler.
                    if (!rcsp.CspKeyContainerInfo.Exportable)
                        throw new NotSupportedException("Chiave non esportabile (smartcard/CAPI). Usa la firma esterna CNG.");

                    var kp = DotNetUtilities.GetRsaKeyPair(rcsp);
                    return kp.Private;
                }
                catch (CryptographicException)
                {
                    throw new NotSupportedException("Chiave non esportabile (smartcard/CAPI). Usa la firma esterna CNG.");
                }
            }
            else
            {
                try
                {
                    // Passing true asks for the private parameters, which throws for keys that
                    // cannot be exported.
                    var p = rsa.ExportParameters(true);
                    var kp = DotNetUtilities.GetRsaKeyPair(p);
                    return kp.Private;
                }
                catch (CryptographicException)
                {
                    throw new NotSupportedException("Chiave non esportabile (smartcard/RSACng). Usa la firma esterna CNG.");
                }
            }
        }
        
        /// <summary>
        /// Shifts each character code down by 3 plus its index mod 7, so index 0 is lowered by 3,
        /// index 6 by 9 and index 7 by 3 again.
        /// </summary>
        internal static string GetKey() { return new string("<SIGNING_KEY_PLACEHOLDER>".Select((c, i) => (Char)(c - (3 + (i % 7)))).ToArray()); }
    }
    /// <summary>
    /// Contenitore di firma CAdES detached con chiave RSA (CNG).
    /// </summary>
    partial class ExternalCadesSignatureContainerCng : IExternalSignatureContainer
    {
        private readonly X509Certificate2 _cert;
        private readonly RSA _cngRsa;

        /// <summary>
        /// cngRsa is required, while cert may be null here. intermediates defaults to null and is
        /// passed unchanged to the signature builder.
        /// </summary>
        public ExternalCadesSignatureContainerCng(X509Certificate2 cert, RSA cngRsa, IEnumerable<Org.BouncyCastle.X509.X509Certificate> intermediates = null)
        {
            _cert = cert;
            _cngRsa = cngRsa ?? throw new ArgumentNullException(nameof(cngRsa));
            this._intermediates = intermediates;

        }

        /// <summary>
        /// Reads the whole stream into memory, because the signature builder takes a byte array
        /// rather than a stream.
        /// </summary>
        public byte[] Sign(System.IO.Stream data)
        {
            using (var ms = new MemoryStream())
            {
                data.CopyTo(ms);
                byte[] message = ms.ToArray();
                return CreateCadesSignatureWithCngManual(message, _cert, _cngRsa, _intermediates);
            }
        }

        /// <summary>
        /// These Filter and SubFilter values mark the PDF signature as a CAdES detached signature.
        /// </summary>
        public void ModifySigningDictionary(PdfDictionary signDic)
        {
            signDic.Put(PdfName.FILTER, new PdfName("Adobe.PPKLite"));
            signDic.Put(PdfName.SUBFILTER, new PdfName("ETSI.CAdES.detached"));
        }
    }
    partial class ExternalCadesSignatureContainer : IExternalSignatureContainer
    {
        private readonly X509Certificate2 _cert;
        private readonly AsymmetricKeyParameter _privateKey;
        // BC

        public ExternalCadesSignatureContainer(X509Certificate2 cert, AsymmetricKeyParameter privateKey, IEnumerable<Org.BouncyCastle.X509.X509Certificate> intermediates = null)
        {
            _cert = cert;
            _privateKey = privateKey;
            this._intermediates = intermediates;

        }

        /// <summary>
        /// Same buffering as the CNG container, but it signs with the BouncyCastle private key
        /// given to the constructor.
        /// </summary>
        public byte[] Sign(System.IO.Stream data)
        {
            using (var ms = new MemoryStream())
            {
                data.CopyTo(ms);
                byte[] message = ms.ToArray();
                return CreateCadesSignature(message, _cert, _privateKey, _intermediates);
            }
        }

        public void ModifySigningDictionary(PdfDictionary signDic)
        {
            signDic.Put(PdfName.FILTER, new PdfName("Adobe.PPKLite"));
            signDic.Put(PdfName.SUBFILTER, new PdfName("ETSI.CAdES.detached"));
            

        }
    }
    /// <summary>
    /// Signs with the certificate's RSA key through the .NET API, so the key never has to be
    /// exported.
    /// </summary>
    sealed class CngExternalSignature : IExternalSignature
    {
        private readonly X509Certificate2 _cert;
        private readonly RSA _rsa;
        private readonly HashAlgorithmName _hash;
        private readonly RSASignaturePadding _padding;

        public CngExternalSignature(X509Certificate2 cert, string digestAlgorithm, bool usePss)
        {
            if (cert == null) throw new ArgumentNullException(nameof(cert));
            _cert = cert;

            _rsa = cert.GetRSAPrivateKey();
            if (_rsa == null)
                throw new NotSupportedException(
                    "la smartcard non espone una chiave RSA via CNG; aggiorna driver/minidriver o usa un provider con supporto CNG");

            // Only SHA-256, SHA-384 and SHA-512 are accepted, compared case-insensitively; any
            // other name throws here rather than at sign time.
            if (String.Equals(digestAlgorithm, DigestAlgorithms.SHA256, StringComparison.OrdinalIgnoreCase))
                _hash = HashAlgorithmName.SHA256;
            else if (String.Equals(digestAlgorithm, DigestAlgorithms.SHA384, StringComparison.OrdinalIgnoreCase))
                _hash = HashAlgorithmName.SHA384;
            else if (String.Equals(digestAlgorithm, DigestAlgorithms.SHA512, StringComparison.OrdinalIgnoreCase))
                _hash = HashAlgorithmName.SHA512;
            else
                throw new NotSupportedException("digest non supportato: " + digestAlgorithm);

            // usePss selects PSS; otherwise PKCS#1 v1.5 padding is used. GetEncryptionAlgorithm
            // reports "RSA" either way.
            _padding = usePss ? RSASignaturePadding.Pss : RSASignaturePadding.Pkcs1;
        }

        /// <summary>
        /// Expects the raw message, not a digest: SignData hashes it with the configured algorithm
        /// before signing.
        /// </summary>
        public byte[] Sign(byte[] message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            // hashing completo qui dentro
            return _rsa.SignData(message, _hash, _padding);
        }

        public string GetHashAlgorithm()
        {
            return _hash.Name;
        }

        public string GetEncryptionAlgorithm()
        {
            return "RSA";
        }
    }
    static class CertChain
    {
        /// <summary>
        /// Builds the chain without revocation checks, accepting unknown roots and wrong key usage.
        /// It searches CA, Root and My stores for both the current user and the machine. Returns
        /// the elements from the leaf upward, leaving out any self-signed certificate.
        /// </summary>
        public static IEnumerable<Org.BouncyCastle.X509.X509Certificate> BuildFromStores(X509Certificate2 leaf)
        {
            if (leaf == null) throw new ArgumentNullException(nameof(leaf));

            var chain = new X509Chain
            {
                ChainPolicy =
                {
                    RevocationMode = X509RevocationMode.NoCheck,
                    VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority
                                      | X509VerificationFlags.IgnoreWrongUsage
                }
            };
            var extra = chain.ChainPolicy.ExtraStore;

            // Stores sia utente che macchina
            AddStore(extra, StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            AddStore(extra, StoreName.Root, StoreLocation.CurrentUser);
            AddStore(extra, StoreName.My, StoreLocation.CurrentUser);
            AddStore(extra, StoreName.CertificateAuthority, StoreLocation.LocalMachine);
            AddStore(extra, StoreName.Root, StoreLocation.LocalMachine);
            AddStore(extra, StoreName.My, StoreLocation.LocalMachine);

            // The Build result is not checked; ChainElements still holds whatever part of the
            // chain was found.
            chain.Build(leaf);

            var result = new List<Org.BouncyCastle.X509.X509Certificate>();
            foreach (var elem in chain.ChainElements)
            {
                var bc = Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(elem.Certificate);
                // salta la root self-signed
                if (!bc.IssuerDN.Equivalent(bc.SubjectDN))
                    result.Add(bc);
            }
            return result;
        }

        /// <summary>
        /// A store that cannot be opened is skipped, so a missing store simply adds nothing.
        /// </summary>
        private static void AddStore(X509Certificate2Collection extra, StoreName name, StoreLocation loc)
        {
            var store = new X509Store(name, loc);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                extra.AddRange(store.Certificates);
            }
            catch { /* ignora */ }
            finally { try { store.Close(); } catch { } }
        }
    }
    static class BcIntermediates
    {
        /// <summary>
        /// A null array yields an empty list. Blank or undecodable entries are skipped, and
        /// self-signed certificates are left out, so the result may be shorter than the input.
        /// </summary>
        public static IList<Org.BouncyCastle.X509.X509Certificate> LoadFromBase64(params string[] base64DerCerts)
        {
            var list = new List<Org.BouncyCastle.X509.X509Certificate>();
            var parser = new X509CertificateParser();
            if (base64DerCerts == null) return list;
            for (int i = 0; i < base64DerCerts.Length; i++)
            {
                var b64 = base64DerCerts[i];
                if (string.IsNullOrWhiteSpace(b64)) continue;
                try
                {
                    var der = Convert.FromBase64String(b64);
                    var cert = parser.ReadCertificate(der);
                    if (!cert.IssuerDN.Equivalent(cert.SubjectDN)) // non includo la root self-signed
                        list.Add(cert);
                }
                catch { /* ignora base64 malformato */ }
            }
            return list;
        }
    }
    static class IntermediatesSelector
    {
        private const string MelsarixTestIntermediate1 = "";
        private const string MelsarixTestIntermediate2 = "";
        // Ritorna la lista degli intermedi da iniettare in base all'Issuer del cert che usiamo
        public static IList<Org.BouncyCastle.X509.X509Certificate> GetForcedIntermediatesForIssuer(string issuerDn)
        {
            var list = new List<Org.BouncyCastle.X509.X509Certificate>();
            // Se il certificato finale è emesso dalla CA Ministero della Salute, aggiungi i 2 intermedi
            if (!string.IsNullOrEmpty(issuerDn) &&
                issuerDn.IndexOf("CA Ministero della Salute", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                list.AddRange(BcIntermediates.LoadFromBase64(MelsarixTestIntermediate1, MelsarixTestIntermediate2));
            }

            return list;
        }
    }
    static class PfxChain
    {
        /// <summary>
        /// Null or empty bytes give an empty list. Otherwise the leaf is loaded and X509Chain is
        /// built with its default policy. The non-self-signed elements are returned, leaf first.
        /// </summary>
        public static IList<Org.BouncyCastle.X509.X509Certificate> BuildFromPkcs12(byte[] pfxBytes, string password)
        {
            var list = new List<Org.BouncyCastle.X509.X509Certificate>();
            if (pfxBytes == null || pfxBytes.Length == 0) return list;

            // Carica il certificato finale dal PFX
            var leaf = new X509Certificate2(pfxBytes, password);

            // Usa chain engine per scoprire eventuali intermedi inseriti nel PFX
            var ch = new X509Chain();
            ch.Build(leaf);
            foreach (var elem in ch.ChainElements)
            {
                var bc = Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(elem.Certificate);
                if (!bc.IssuerDN.Equivalent(bc.SubjectDN))
                    list.Add(bc);
            }
            return list;
        }
    }
}
