/*
 * Signs files with a certificate from the current user's personal store and writes the result
 * beside the input with a ".p7m" suffix, either as an attached CMS/PKCS#7 message or as an
 * enveloped XML signature. The signing certificate is resolved once per instance, by serial number
 * or through a selection dialog filtered by key usage, and is then cached in a field for later
 * calls. Static helpers open the store, let the user pick certificates, and save the chosen serial
 * numbers to per-operator files. A signature-verification routine reports any decode or signature
 * failure as false.
 */
using Elvetia.Security;
using log4net;
using System;
using System.IO;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace PridaLix
{
    public class Sicurezza
    {
        /// <summary>
        /// Cached signing certificate: once set, later Firma or Firma_old calls on this instance
        /// reuse it and ignore any serial number passed.
        /// </summary>
        X509Certificate2 certFirma;
        public void Firma(string pathDocumento, string PIN = null, string SerialNumberCertFirma = null)
        {
            if (string.IsNullOrWhiteSpace(pathDocumento))
            {
                throw new ArgumentNullException("pathDocumento");
            }

            try
            {
                FileInfo fi = new FileInfo(pathDocumento);

                if (fi.Exists)
                {
                    if (certFirma == null)
                    {
                        // A non-null serial number wins over the dialog, but a serial that matches
                        // nothing leaves certFirma null.
                        if (SerialNumberCertFirma != null)
                        {
                            certFirma = GetCertificateWithSerialNumber(SerialNumberCertFirma);
                        }
                        else
                        {
                            certFirma = Sicurezza.GetCertificateWithGui(enTipoCertificato.Firma);
                        }

                    }

                    // FileInfo.Extension is compared to the whole literal, so only an exact match
                    // takes the XML signing path; every other file gets a CMS envelope.
                    if (fi.Extension == ".xml.non.compatibile.con.specifiche.SIST")
                    {
                        SignXML(pathDocumento, certFirma);
                    }
                    else
                    {
                        /* leggo il documento */
                        Byte[] FileToByte;
                        using (FileStream f1 = fi.OpenRead())
                        {
                            FileToByte = Utility.FileToBytes(f1);
                        }

                        if (certFirma != null)
                        {
                            Byte[] DocFirmato = this.Sign(FileToByte, ref certFirma);
                            // The output name appends to the full name, e.g. "C:\doc\a.pdf"
                            // becomes "C:\doc\a.pdf.p7m", overwriting any existing file.
                            File.WriteAllBytes(fi.FullName + ".p7m", DocFirmato);
                        }
                        else
                        {
                            throw new ArgumentNullException("Nessun certificato selezionato.");
                        }
                    }
                }
                else
                {
                    throw new FileNotFoundException("File non trovato.", pathDocumento);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        public Byte[] Firma_old(Byte[] data, String PIN = null, string SerialNumberCertFirma = null)
        {
            try
            {
                
                    if (certFirma == null)
                    {
                        if (!string.IsNullOrEmpty(SerialNumberCertFirma))
                        {
                            certFirma = GetCertificateWithSerialNumber(SerialNumberCertFirma);
                        }
                        else
                        {
                            certFirma = Sicurezza.GetCertificateWithGui(enTipoCertificato.Firma);
                        }
                    }

                    // Both requests to the notification helper pass 10000 as their last argument;
                    // the PIN string is used only if a new PIN handle has to be set below.
                    string PINFromSylenor = NorvatecNotificationHelper.NotificaEvento("PIN_GET", "empty", "", 10000);

                    string pinProviderHandleFromSylenor = NorvatecNotificationHelper.NotificaEvento("PIN_FIRMA_HANDLE_GET", "empty", "", 10000);
                    if (!string.IsNullOrEmpty(pinProviderHandleFromSylenor))
                    {
                        // The handle arrives as hexadecimal text, e.g. "1A2B" parses to 6699; a
                        // non-hex reply makes Convert throw.
                        pinProviderHandle = (IntPtr)Convert.ToInt64(pinProviderHandleFromSylenor, 16);
                    }
                    // A PIN is applied to the key only when neither this field nor the reply
                    // already provided a handle, and the returned handle is kept for later calls.
                    if (pinProviderHandle == IntPtr.Zero)
                    {
                        pinProviderHandle = PridaLix.ServiceConnector.X509Certificate2Extension.SetPinForPrivateKey_2024(certFirma, PINFromSylenor, pinProviderHandle);
                    }


                    if (certFirma != null)
                    {
                        return this.Sign(data, ref certFirma);
                    }
                    else
                    {
                        throw new ArgumentNullException("Nessun certificato selezionato.");
                    }
                
            }
            catch (Exception)
            {
                throw;
                
            }

        }

        public byte[] Sign(byte[] data, ref X509Certificate2 certificate)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            try
            {
                // Passing false means the content is embedded in the output, so the .p7m carries
                // both data and signature.
                var cms = new SignedCms(new ContentInfo(data), false);
                // The signer is identified by issuer name and serial number, and IncludeOption
                // keeps only the signer's own certificate in the message, with no chain.
                var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate);
                // The signing time is a signed attribute, so it is covered by the signature
                // itself.
                signer.SignedAttributes.Add(new Pkcs9SigningTime());
                signer.IncludeOption = X509IncludeOption.EndCertOnly;
                // silent is false, so the platform may show UI such as a PIN prompt while the
                // private key is used.
                cms.ComputeSignature(signer, false);
                return cms.Encode();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        void SignXML(String xmlPath, X509Certificate2 certificate)
        {
            if (string.IsNullOrWhiteSpace(xmlPath))
            {
                throw new ArgumentNullException("data");
            }

            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }
            // Create a new XML document.
            XmlDocument doc = new XmlDocument();

            // Preserve white spaces in the document.
            doc.PreserveWhitespace = true;

            // Load the passed XML file using it's name.
            doc.Load(xmlPath);

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(doc);

            // Add the key to the SignedXml document.
            var rsa = (RSACryptoServiceProvider)certificate.PrivateKey;
            // The cast requires a CSP-backed RSA key; a key of another type makes it throw
            // InvalidCastException.
            signedXml.SigningKey = rsa;

            // Create a reference to be signed.
            Reference reference = new Reference();
            // An empty URI references the whole document, and the enveloped transform below
            // excludes the Signature element from its own digest.
            reference.Uri = "";


            // Add an enveloped transformation to the reference.
            XmlDsigEnvelopedSignatureTransform env =
               new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);


            // Compute the signature.
            try
            {
            signedXml.ComputeSignature();
            }
            catch (Exception)
            {
                throw;
            }

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));

            // The signed XML goes to a new file with ".p7m" appended, leaving the source XML
            // unchanged.
            doc.Save(xmlPath + ".p7m");
        }

        /// <summary>
        /// Opens the certificate's existing key container again, with the same provider type,
        /// provider name and container name, passing the PIN as the key password, and assigns that
        /// key back to the certificate.
        /// </summary>
        public static void SetCertificatePrivateKey_(ref X509Certificate2 certificate, System.Security.SecureString SecurePIN)
        {
            var rsa = (RSACryptoServiceProvider)certificate.PrivateKey;
            var keyName = rsa.CspKeyContainerInfo.KeyContainerName;
            var provider = rsa.CspKeyContainerInfo.ProviderName;
            var cp = new CspParameters(rsa.CspKeyContainerInfo.ProviderType,
                                       provider,
                                       keyName,
                                       new CryptoKeySecurity(),
                                       SecurePIN);
            // The Flags assignment replaces any flags set earlier, leaving only
            // UseDefaultKeyContainer.
            cp.Flags = CspProviderFlags.UseDefaultKeyContainer;
            using (var shardrsa = new RSACryptoServiceProvider(cp))
            {
                certificate.PrivateKey = shardrsa;
            }

        }

        /// <summary>
        /// Copies the string one character at a time; an empty string yields an empty SecureString,
        /// and a null string throws when enumerated.
        /// </summary>
        public static System.Security.SecureString StringToSecureString(String str)
        {
            System.Security.SecureString ss = new System.Security.SecureString();
            foreach (char c in str)
            {
                ss.AppendChar(c);
            }
            return ss;
        }


        /// <summary>
        /// Returns false instead of throwing when the bytes are not a decodable CMS message or when
        /// the signature check fails; only null arguments throw.
        /// </summary>
        bool Verify(byte[] signature, X509Certificate2 certificate)
        {
            if (signature == null)
            {
                throw new ArgumentNullException("signature");
            }

            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            var cms = new SignedCms();

            try
            {
                cms.Decode(signature);
            }
            catch (Exception)
            {
                return false;

            }

            try
            {
                 
                // verifySignatureOnly is true, so only the signature math is checked against the
                // supplied certificate, not chain trust or validity dates.
                cms.CheckSignature(new X509Certificate2Collection(certificate), true);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows a single-selection dialog over the current user's personal store and returns the
        /// first selected certificate, or null if the user picks nothing.
        /// </summary>
        public static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato)
        {

            var title = "Seleziona un certificato";
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2 cert = null;

            var ret = store.Certificates;

            // A null type lists every certificate; Autenticazione filters on DigitalSignature, and
            // any other value filters on NonRepudiation.
            if (tipoCertificato != null)
            {
                X509KeyUsageFlags cer;
                if (tipoCertificato == enTipoCertificato.Autenticazione)
                {
                    cer = X509KeyUsageFlags.DigitalSignature;
                    title = "Seleziona il certificato di autenticazione (Integrazione PridaLix)";
                }
                else
                {
                    cer = X509KeyUsageFlags.NonRepudiation;
                    title = "Seleziona il certificato di firma (Integrazione PridaLix)";
                }
                // validOnly is false, so expired or untrusted certificates with the right key
                // usage still appear.
                ret = store.Certificates.Find(X509FindType.FindByKeyUsage, cer, false);
            }


            var scelta = X509Certificate2UI.SelectFromCollection(ret, "Certificati", title, X509SelectionFlag.SingleSelection);
            if (scelta.Count > 0)
            {
                var enumerator = scelta.GetEnumerator();
                enumerator.MoveNext();
                cert = enumerator.Current;

            }
            store.Close();
            return cert;

        }

        /// <summary>
        /// Asks for an authentication certificate and then a signing certificate, and stores each
        /// serial number as plain text; both dialogs must return a certificate because SerialNumber
        /// is read without a null check.
        /// </summary>
        public static bool ImpostaCertificati()
        {
            var x509CertAutenticazione = GetCertificateWithGui(enTipoCertificato.Autenticazione);
            var x509CertFirma = GetCertificateWithGui(enTipoCertificato.Firma);

            // The path is relative, so the folder is created under the process's current working
            // directory; CreateDirectory does nothing if it already exists.
            System.IO.Directory.CreateDirectory("NORVATEC\\SIST\\");

            // File names combine the operator's tax code with a suffix, e.g. an operator code X
            // gives "X_aut.tmp" and "X_firma.tmp", and earlier contents are overwritten.
            System.IO.File.WriteAllText("NORVATEC\\SIST\\" + Main.CodiceFiscaleOperatore + "_aut.tmp", x509CertAutenticazione.SerialNumber);
            System.IO.File.WriteAllText("NORVATEC\\SIST\\" + Main.CodiceFiscaleOperatore + "_firma.tmp", x509CertFirma.SerialNumber);

            return true;
        }
        public static X509Certificate2 GetCertificateWithSerialNumber(String SerialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            // Serial numbers are matched as hexadecimal text; validOnly is false, so the match
            // includes certificates that fail validation.
            var digitalSigCerts = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
            X509Certificate2 cert = null;

            // Get the first cert with the serial number
            if (digitalSigCerts.Count > 0)
            {
                var enumerator = digitalSigCerts.GetEnumerator();
                enumerator.MoveNext();
                cert = enumerator.Current;
            }
            store.Close();
            return cert;
        }

        public String GetCertificateSerialNumberFromStore()
        {
            // Opens an unfiltered selection dialog; cancelling leaves a null certificate, so
            // reading SerialNumber then throws.
            return GetCertificateWithGui(null).SerialNumber;
        }
        /// <summary>
        /// Native handle used by Firma_old; it stays zero until a reply or the PIN helper provides
        /// a value, and then persists for the instance's lifetime.
        /// </summary>
        IntPtr pinProviderHandle = IntPtr.Zero;


    }


}
