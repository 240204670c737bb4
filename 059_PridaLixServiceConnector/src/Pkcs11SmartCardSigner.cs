/*
 * Signs data with an RSA private key held on a PKCS#11 token, and reads X.509 certificates from
 * that token, producing DER-encoded CMS SignedData. Each public call loads the provider library
 * and picks the slot whose token matches the configured serial and label. It then opens a
 * read-only session, logs in with the PIN and logs out in a finally block, so no login outlives
 * the call. Signing hashes the data in software, builds signed attributes and hashes their DER
 * encoding. The token then signs a DigestInfo over that hash with CKM_RSA_PKCS. The configured
 * hash algorithm selects both the digest and the OIDs written into the structure.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.X509;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// Gestisce le operazioni di firma digitale tramite smardcard PKCS#11
    /// Supporta firma PKCS#7 detached con SHA-256
    /// </summary>
    public class Pkcs11SmartCardSigner : IDisposable
    {
        #region Fields
        /// <summary>
        /// Path of the PKCS#11 provider library, which CreatePkcs11Context loads afresh on every
        /// public call.
        /// </summary>
        private readonly string _libraryPath;
        /// <summary>
        /// Serial and label select the token slot, and an empty one acts as a wildcard in
        /// FindTokenSlot; the constructor requires at least one of the two.
        /// </summary>
        private readonly string _tokenSerial;
        private readonly string _tokenLabel;
        /// <summary>
        /// Used as CKA_LABEL when searching for both the private key and the certificate, so the
        /// key and its certificate are expected to carry the same label.
        /// </summary>
        private readonly string _privateKeyLabel;
        /// <summary>
        /// Parsed from hex in the constructor and null when not given; when set, it is added as
        /// CKA_ID to both the key search and the certificate search.
        /// </summary>
        private readonly byte[] _privateKeyId;
        /// <summary>
        /// Selects both the BouncyCastle digest and the OIDs, so GetHashDigest and GetHashOid must
        /// cover the same values.
        /// </summary>
        private readonly HashAlgorithmType _hashAlgorithm;
        /// <summary>
        /// Set only by Dispose and checked by ValidateNotDisposed at the start of each public
        /// method.
        /// </summary>
        private bool _disposed;
        #endregion

        #region Constructor
        /// <summary>
        /// Inizializza una nuova istanza dello smardcard signer
        /// </summary>
        /// <param name="libraryPath">Percorso della libreria PKCS#11 del provider</param>
        /// <param name="tokenSerial">Numero seriale del token (opzionale se già montato)</param>
        /// <param name="tokenLabel">Etichetta del token</param>
        /// <param name="privateKeyLabel">Etichetta della chiave privata</param>
        /// <param name="privateKeyId">ID esadecimale della chiave privata (opzionale)</param>
        /// <param name="hashAlgorithm">Algoritmo di hash da utilizzare</param>
        public Pkcs11SmartCardSigner(
            string libraryPath,
            string tokenSerial,
            string tokenLabel,
            string privateKeyLabel,
            string privateKeyId,
            HashAlgorithmType hashAlgorithm = HashAlgorithmType.SHA256)
        {
            // Checks run in this order: library path, then token selector, then key selector. The
            // key ID is parsed last, so a malformed hex ID throws ArgumentException (odd length)
            // or FormatException (non-hex digits) only after the other checks pass.
            if (string.IsNullOrWhiteSpace(libraryPath))
                throw new ArgumentNullException(nameof(libraryPath));

            if (string.IsNullOrWhiteSpace(tokenSerial) && string.IsNullOrWhiteSpace(tokenLabel))
                throw new ArgumentException("Specificare almeno il numero seriale o l'etichetta del token");

            if (string.IsNullOrWhiteSpace(privateKeyLabel) && string.IsNullOrWhiteSpace(privateKeyId))
                throw new ArgumentException("Specificare almeno l'etichetta o l'ID della chiave privata");

            _libraryPath = libraryPath;
            _tokenSerial = tokenSerial;
            _tokenLabel = tokenLabel;
            _privateKeyLabel = privateKeyLabel;
            // Example: "0A-1B" becomes the two bytes 0x0A, 0x1B. A blank ID leaves the field null,
            // so the ID criterion is skipped in both searches.
            _privateKeyId = string.IsNullOrWhiteSpace(privateKeyId) ? null : ConvertHexStringToBytes(privateKeyId);
            _hashAlgorithm = hashAlgorithm;
            _disposed = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Recupera il certificato di firma dal token
        /// </summary>
        /// <param name="pin">PIN per l'accesso al token</param>
        /// <returns>Array di byte contenente il certificato DER encoded</returns>
        public byte[] GetSigningCertificate(string pin)
        {
            // Throws ObjectDisposedException before the library is touched.
            ValidateNotDisposed();

            // The context's Dispose releases the loaded library when this block exits, which is
            // after the inner using has closed the session.
            using (var context = CreatePkcs11Context())
            {
                var slot = FindTokenSlot(context.Library);
                using (var session = slot.OpenSession(SessionType.ReadOnly))
                {
                    // Login happens before the try, so if the PIN is rejected the exception
                    // propagates and no Logout is attempted.
                    session.Login(CKU.CKU_USER, pin);
                    try
                    {
                        return RetrieveCertificateFromSession(session);
                    }
                    finally
                    {
                        // Logout failures are swallowed so they cannot replace the certificate
                        // result or an exception thrown by the lookup.
                        try { session.Logout(); } catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Recupera tutti i certificati disponibili sul token
        /// </summary>
        /// <param name="pin">PIN per l'accesso al token</param>
        /// <returns>Lista di certificati DER encoded</returns>
        public List<byte[]> GetAllCertificates(string pin)
        {
            ValidateNotDisposed();

            using (var context = CreatePkcs11Context())
            {
                var slot = FindTokenSlot(context.Library);
                using (var session = slot.OpenSession(SessionType.ReadOnly))
                {
                    session.Login(CKU.CKU_USER, pin);
                    try
                    {
                        // Unlike GetSigningCertificate, this returns every X.509 certificate on
                        // the token regardless of the key label or ID, and an empty list when
                        // there are none.
                        return RetrieveAllCertificatesFromSession(session);
                    }
                    finally
                    {
                        try { session.Logout(); } catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Firma i dati generando una firma PKCS#7/CMS con la chiave privata del token
        /// </summary>
        public byte[] SignData(
            byte[] dataToSign,
            string pin,
            X509Certificate signingCertificate,
            ICollection<X509Certificate> certificateChain,
            bool detached = false)
        {
            ValidateNotDisposed();

            // An empty array is rejected as well as null, and both cases throw
            // ArgumentNullException.
            if (dataToSign == null || dataToSign.Length == 0)
                throw new ArgumentNullException(nameof(dataToSign));

            // The certificate supplies only the issuer and serial number for the SignerInfo. It is
            // embedded in the output only if it also appears in certificateChain.
            if (signingCertificate == null)
                throw new ArgumentNullException(nameof(signingCertificate));

            using (var context = CreatePkcs11Context())
            {
                var slot = FindTokenSlot(context.Library);
                using (var session = slot.OpenSession(SessionType.ReadOnly))
                {
                    session.Login(CKU.CKU_USER, pin);
                    try
                    {
                        // The key is looked up after login because private key objects are
                        // normally visible only in a logged-in session. Exactly one match is
                        // required.
                        var privateKeyHandle = FindPrivateKeyInSession(session);
                        return GeneratePkcs7Signature(
                            session,
                            privateKeyHandle,
                            dataToSign,
                            signingCertificate,
                            certificateChain,
                            detached);
                    }
                    finally
                    {
                        try { session.Logout(); } catch { }
                    }
                }
            }
        }
        #endregion

        #region Private Methods - Token Operations
        /// <summary>
        /// Crea il contesto PKCS#11 caricando la libreria del provider
        /// </summary>
        private Pkcs11Context CreatePkcs11Context()
        {
            // AppType.MultiThreaded loads the library for use from multiple threads. Each public
            // call gets its own library instance and factories.
            var factories = new Pkcs11InteropFactories();
            var library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(
                factories,
                _libraryPath,
                AppType.MultiThreaded);

            return new Pkcs11Context
            {
                Factories = factories,
                Library = library
            };
        }

        /// <summary>
        /// Trova lo slot corrispondente al token specificato
        /// </summary>
        private ISlot FindTokenSlot(IPkcs11Library library)
        {
            // Only slots that report a token present are examined, in the order the library
            // returns them.
            var slotList = library.GetSlotList(SlotsType.WithTokenPresent);

            foreach (var slot in slotList)
            {
                ITokenInfo tokenInfo = null;
                try
                {
                    tokenInfo = slot.GetTokenInfo();
                }
                catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_TOKEN_NOT_PRESENT || ex.RV == CKR.CKR_TOKEN_NOT_RECOGNIZED)
                {
                    // A slot whose token has vanished or is unrecognised between listing and
                    // querying is skipped rather than ending the search.
                    continue;
                }

                if (tokenInfo == null)
                    continue;

                // Verifica corrispondenza
                bool serialMatch = string.IsNullOrEmpty(_tokenSerial) ||
                                  string.Equals(_tokenSerial, tokenInfo.SerialNumber, StringComparison.OrdinalIgnoreCase);
                // A null or empty selector matches any token, and comparison ignores case.
                // Example: with an empty serial and the label "FIRMA", the first listed slot whose
                // token label is "firma" in any case is returned.
                bool labelMatch = string.IsNullOrEmpty(_tokenLabel) ||
                                 string.Equals(_tokenLabel, tokenInfo.Label, StringComparison.OrdinalIgnoreCase);

                if (serialMatch && labelMatch)
                    return slot;
            }

            // Reached when no slot matches, including when no token is present at all. A plain
            // Exception carrying both selectors is thrown.
            throw new Exception($"Token non trovato. Serial: {_tokenSerial}, Label: {_tokenLabel}");
        }

        /// <summary>
        /// Cerca la chiave privata RSA nel token
        /// </summary>
        private IObjectHandle FindPrivateKeyInSession(ISession session)
        {
            // The template always requires an RSA private key. Label and ID are added only when
            // configured, so with both set a key must match both.
            var keyAttributes = new List<IObjectAttribute>
            {
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY),
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA)
            };

            if (!string.IsNullOrEmpty(_privateKeyLabel))
            {
                keyAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_LABEL, _privateKeyLabel));
            }
            if (_privateKeyId != null)
            {
                keyAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_ID, _privateKeyId));
            }

            var keyHandles = session.FindAllObjects(keyAttributes);
            if (keyHandles.Count == 0)
                throw new Exception($"Chiave privata non trovata. Label: {_privateKeyLabel}");

            // More than one match is treated as an error rather than a choice, so a label shared
            // by several keys needs the ID as well to single one out.
            if (keyHandles.Count > 1)
                throw new Exception("Trovate multiple chiavi private con lo stesso identificativo");

            return keyHandles[0];
        }

        /// <summary>
        /// Recupera il certificato dal token
        /// </summary>
        private byte[] RetrieveCertificateFromSession(ISession session)
        {
            // Uses the same label and ID criteria as the private key search, which ties the
            // returned certificate to the signing key through their shared attributes.
            var certAttributes = new List<IObjectAttribute>
            {
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };

            if (!string.IsNullOrEmpty(_privateKeyLabel))
            {
                certAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_LABEL, _privateKeyLabel));
            }
            if (_privateKeyId != null)
            {
                certAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_ID, _privateKeyId));
            }

            var certHandles = session.FindAllObjects(certAttributes);
            if (certHandles.Count == 0)
                throw new Exception("Certificato non trovato");

            if (certHandles.Count > 1)
                throw new Exception($"Trovati multipli certificati");

            // For an X.509 certificate object, CKA_VALUE holds its DER encoding, which is returned
            // unchanged.
            var attrVector = new List<CKA> { CKA.CKA_VALUE };
            var attrs = session.GetAttributeValue(certHandles[0], attrVector);
            return attrs[0].GetValueAsByteArray();
        }

        /// <summary>
        /// Recupera tutti i certificati dal token
        /// </summary>
        private List<byte[]> RetrieveAllCertificatesFromSession(ISession session)
        {
            var certificates = new List<byte[]>();

            var certAttributes = new List<IObjectAttribute>
            {
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };

            // No label or ID filter is applied here, so every X.509 certificate object visible in
            // the session is read.
            var certHandles = session.FindAllObjects(certAttributes);
            var attrVector = new List<CKA> { CKA.CKA_VALUE };

            foreach (var certHandle in certHandles)
            {
                var attrs = session.GetAttributeValue(certHandle, attrVector);
                certificates.Add(attrs[0].GetValueAsByteArray());
            }

            return certificates;
        }


        #endregion

    #region Private Methods - Signing Operations
        /// <summary>
        /// Genera la firma PKCS#7/CMS
        /// </summary>
        private byte[] GeneratePkcs7Signature(
            ISession session,
            IObjectHandle privateKeyHandle,
            byte[] dataToSign,
            X509Certificate signingCertificate,
            ICollection<X509Certificate> certificateChain,
            bool detached)
        {
            // 1. Calcola l'hash del documento usando BouncyCastle
            var digest = GetHashDigest();
            // The same digest instance is reused for the second hash; ComputeHash resets it before
            // each use.
            byte[] dataHash = ComputeHash(digest, dataToSign);

            // 2. Costruisci gli attributi firmati
            var signedAttributes = BuildSignedAttributes(dataHash);

            // 3. Calcola l'hash degli attributi firmati
            byte[] signedAttributesHash = ComputeHash(digest, signedAttributes.GetDerEncoded());

            // 4. Firma l'hash usando PKCS#11
            byte[] signature = SignHashWithPrivateKey(session, privateKeyHandle, signedAttributesHash);

            // 5. Costruisci il SignerInfo
            var signerInfo = BuildSignerInfo(
                signingCertificate,
                signedAttributes,
                signature);

            // 6. Costruisci il SignedData
            var signedData = BuildSignedData(
                dataToSign,
                certificateChain,
                signerInfo,
                detached);

            // 7. Avvolgi in ContentInfo
            var contentInfo = new ContentInfo(
                new DerObjectIdentifier("1.2.840.113549.1.7.2"), // id-signedData
                signedData);

            // The result is a DER-encoded ContentInfo of type signedData. When detached is set the
            // data is absent, and a verifier must be given the data separately.
            return contentInfo.GetDerEncoded();
        }

        /// <summary>
        /// Costruisce gli attributi firmati richiesti da CAdES-BES
        /// </summary>
        private DerSet BuildSignedAttributes(byte[] dataHash)
        {
            // The messageDigest attribute carries the hash of the data, and the signature covers
            // the DER encoding of this set, so changing any attribute changes the signed hash.
            // signingTime comes from the current UTC clock, so signing the same data twice
            // produces different output.
            var attributes = new Asn1EncodableVector();

            // Attributo contentType
            attributes.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(
                CmsAttributes.ContentType,
                new DerSet(new DerObjectIdentifier("1.2.840.113549.1.7.1")))); // id-data

            // Attributo messageDigest
            attributes.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(
                CmsAttributes.MessageDigest,
                new DerSet(new DerOctetString(dataHash))));

            // Attributo signingTime
            attributes.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(
                CmsAttributes.SigningTime,
                new DerSet(new Org.BouncyCastle.Asn1.Cms.Time(new DerUtcTime(DateTime.UtcNow)))));

            // This one DerSet is hashed in GeneratePkcs7Signature and also embedded by
            // BuildSignerInfo, so the stored attributes match the bytes that were signed.
            return new DerSet(attributes);
        }

        /// <summary>
        /// Firma l'hash usando la chiave privata PKCS#11
        /// </summary>
        private byte[] SignHashWithPrivateKey(
            ISession session,
            IObjectHandle privateKeyHandle,
            byte[] hashToSign)
        {
            // Crea DigestInfo con l'algoritmo
            byte[] digestInfo = CreateDigestInfo(hashToSign, GetHashOid());

            // CKM_RSA_PKCS applies PKCS#1 v1.5 padding on the token but does no hashing, which is
            // why the DigestInfo is built beforehand. For SHA-256 the token receives the 32-byte
            // hash wrapped with its algorithm identifier.
            using (var mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS))
            {
                return session.Sign(mechanism, privateKeyHandle, digestInfo);
            }
        }

        /// <summary>
        /// Costruisce il SignerInfo nel formato PKCS#7
        /// </summary>
        private SignerInfo BuildSignerInfo(
            X509Certificate signingCertificate,
            DerSet signedAttributes,
            byte[] signature)
        {
            // The signer is identified by the issuer name and serial number, which a verifier uses
            // to find the matching certificate.
            var signerIdentifier = new SignerIdentifier(
                new IssuerAndSerialNumber(
                    signingCertificate.IssuerDN,
                    signingCertificate.SerialNumber));

            string hashOid = GetHashOid();

            // This digest algorithm matches the one used for both hashes and listed in SignedData,
            // because all three come from GetHashOid. The final null means the SignerInfo has no
            // unsigned attributes.
            return new SignerInfo(
                signerIdentifier,
                new AlgorithmIdentifier(
                    new DerObjectIdentifier(hashOid),
                    DerNull.Instance),
                signedAttributes,
                new AlgorithmIdentifier(
                    new DerObjectIdentifier("1.2.840.113549.1.1.1"), // rsaEncryption
                    DerNull.Instance),
                new DerOctetString(signature),
                null);
        }

        /// <summary>
        /// Costruisce il SignedData nel formato PKCS#7
        /// </summary>
        private SignedData BuildSignedData(
            byte[] originalData,
            ICollection<X509Certificate> certificateChain,
            SignerInfo signerInfo,
            bool detached)
        {
            string hashOid = GetHashOid();

            // Digest algorithms
            var digestAlgorithms = new Asn1EncodableVector();
            // A single digest algorithm is declared, matching the single signer.
            digestAlgorithms.Add(new AlgorithmIdentifier(
                new DerObjectIdentifier(hashOid),
                DerNull.Instance));

            // Encapsulated content
            var encapsulatedContent = new ContentInfo(
                new DerObjectIdentifier("1.2.840.113549.1.7.1"), // id-data
                detached ? null : new DerOctetString(originalData));

            // Certificates
            var certificates = new Asn1EncodableVector();
            // A null chain yields an empty certificate set. Each certificate is re-parsed from its
            // encoding into an X509CertificateStructure.
            if (certificateChain != null)
            {
                foreach (var cert in certificateChain)
                {
                    certificates.Add(X509CertificateStructure.GetInstance(
                        Asn1Object.FromByteArray(cert.GetEncoded())));
                }
            }

            // Signer infos
            var signerInfos = new Asn1EncodableVector();
            signerInfos.Add(signerInfo.ToAsn1Object());

            // CRLs are left out. The certificates go into a BerSet, while the other sets are DER.
            return new SignedData(
                new DerSet(digestAlgorithms),
                encapsulatedContent,
                new BerSet(certificates),
                null, // CRLs
                new DerSet(signerInfos));
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Ottiene il digest BouncyCastle per l'algoritmo configurato
        /// </summary>
        private IDigest GetHashDigest()
        {
            // Values outside the three enum members, which a cast can produce, throw
            // NotSupportedException. GetHashOid repeats the same switch.
            switch (_hashAlgorithm)
            {
                case HashAlgorithmType.SHA256:
                    return new Sha256Digest();
                case HashAlgorithmType.SHA384:
                    return new Sha384Digest();
                case HashAlgorithmType.SHA512:
                    return new Sha512Digest();
                default:
                    throw new NotSupportedException($"Algoritmo hash non supportato: {_hashAlgorithm}");
            }
        }

        /// <summary>
        /// Ottiene l'OID dell'algoritmo hash
        /// </summary>
        private string GetHashOid()
        {
            // These OIDs must stay paired with the digests in GetHashDigest, or the declared
            // algorithm would disagree with the hashes actually computed.
            switch (_hashAlgorithm)
            {
                case HashAlgorithmType.SHA256:
                    return "2.16.840.1.101.3.4.2.1"; // sha256
                case HashAlgorithmType.SHA384:
                    return "2.16.840.1.101.3.4.2.2"; // sha384
                case HashAlgorithmType.SHA512:
                    return "2.16.840.1.101.3.4.2.3"; // sha512
                default:
                    throw new NotSupportedException($"Algoritmo hash non supportato: {_hashAlgorithm}");
            }
        }

        /// <summary>
        /// Calcola l'hash dei dati usando BouncyCastle
        /// </summary>
        private byte[] ComputeHash(IDigest digest, byte[] data)
        {
            // The output length comes from the digest: 32 bytes for SHA-256, 48 for SHA-384 and 64
            // for SHA-512. Reset discards any state left by an earlier use of the same instance.
            byte[] output = new byte[digest.GetDigestSize()];
            digest.Reset();
            digest.BlockUpdate(data, 0, data.Length);
            digest.DoFinal(output, 0);
            return output;
        }

        /// <summary>
        /// Crea la struttura DigestInfo per PKCS#1 v1.5
        /// DigestInfo ::= SEQUENCE {
        ///   digestAlgorithm AlgorithmIdentifier,
        ///   digest Digest
        /// }
        /// </summary>
        private byte[] CreateDigestInfo(byte[] hash, string hashOid)
        {
            var algorithmIdentifier = new AlgorithmIdentifier(
                new DerObjectIdentifier(hashOid),
                DerNull.Instance);

            // The DigestInfo is DER encoded with a NULL parameter field, the layout that PKCS#1
            // v1.5 signing expects.
            var digestInfo = new DigestInfo(algorithmIdentifier, hash);

            return digestInfo.GetDerEncoded();
        }

        /// <summary>
        /// Converte una stringa esadecimale in array di byte
        /// </summary>
        private static byte[] ConvertHexStringToBytes(string hexString)
        {
            if (string.IsNullOrWhiteSpace(hexString))
                return null;

            // Only spaces and hyphens are stripped, so "0a 1b" and "0A-1B" both give 0x0A, 0x1B.
            // Other separators such as colons stay in the string and cause an exception.
            hexString = hexString.Replace(" ", "").Replace("-", "");

            if (hexString.Length % 2 != 0)
                throw new ArgumentException("Stringa esadecimale non valida");

            var bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each pair of characters is parsed in base 16, in either upper or lower case.
                bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }

            return bytes;
        }
        #endregion

        #region Dispose Pattern
        private void ValidateNotDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only marks the instance as disposed, and repeated calls have no further effect. Each
        /// public call already releases its own session and library when it returns.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Tipo di algoritmo di hash supportato
        /// </summary>
        public enum HashAlgorithmType
        {
            /// <summary>
            /// The set of members must match the switches in GetHashDigest and GetHashOid.
            /// </summary>
            SHA256,
            SHA384,
            SHA512
        }

        /// <summary>
        /// Contesto PKCS#11 per la gestione delle risorse
        /// </summary>
        private class Pkcs11Context : IDisposable
        {
            /// <summary>
            /// The factories are kept alongside the library, but only the library is released on
            /// disposal.
            /// </summary>
            public Pkcs11InteropFactories Factories { get; set; }
            public IPkcs11Library Library { get; set; }

            public void Dispose()
            {
                // Disposing the library unloads the provider, so sessions opened from it must be
                // closed first; the nested using blocks in the public methods ensure this order.
                Library?.Dispose();
            }
        }
        #endregion
    }
}
