using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Elvetia.Security {

    /// <summary>
    /// Eccezione generata durante il settaggio del PIN
    /// </summary>
    public class PinException : Exception {
        /// <summary>
        /// Eccezione generata quando il pin non viene letto correttamente
        /// </summary>
        /// <param name="message">Messaggio per l'utente</param>
        /// <param name="exception">Eccezione sottostante</param>
        public PinException(String message, Exception exception) : base(message, exception) { }
    }

    /// <summary>
    /// Extensions for the .NET framework CLR
    /// </summary>
    public static class X509Certificate2Extension {
        /// <summary>
        /// Sets a new PIN for the private key asociated with the provided X509Certificate2
        /// </summary>
        /// <param name="certificate">The certificate to change the PIN</param>
        /// <param name="pin">The new PIN</param>
        public static void SetPinForPrivateKey(this X509Certificate2 certificate, string pin) {
            IntPtr providerHandle;
            RSACryptoServiceProvider key;
            byte[] pinBuffer;

            try {

                if (certificate == null)
                    throw new ArgumentNullException("certificate");

                // The cast throws unless the private key is a CSP-backed RSA key. Every failure
                // here, including a null certificate or null pin, ends up as PinException.
                key = (RSACryptoServiceProvider)certificate.PrivateKey;
                providerHandle = IntPtr.Zero;
                // The PIN is sent as ASCII bytes. Characters outside ASCII become '?'.
                pinBuffer = Encoding.ASCII.GetBytes(pin);
                Array.Resize(ref pinBuffer, pinBuffer.Length + 1);

                //Obtain the handle for the provider
                SafeNativeMethods.Execute(() => {
                    return SafeNativeMethods.CryptAcquireContext(
                    ref providerHandle,
                    key.CspKeyContainerInfo.KeyContainerName,
                    key.CspKeyContainerInfo.ProviderName,
                    key.CspKeyContainerInfo.ProviderType,
                    SafeNativeMethods.CryptContextFlags.Silent);
                });

                //set the pin
                SafeNativeMethods.Execute(() => {
                    return SafeNativeMethods.CryptSetProvParam(
                    providerHandle,
                    SafeNativeMethods.CryptParameter.KeyExchangePin,
                    pinBuffer,
                    0);
                });

                // Attaches the provider handle to the certificate context, so later private key
                // use goes through the context that already holds the PIN. The no-release flag
                // keeps the certificate from releasing that handle.
                SafeNativeMethods.Execute(() => {
                    return SafeNativeMethods.CertSetCertificateContextProperty(
                    certificate.Handle,
                    SafeNativeMethods.CertificateProperty.CryptoProviderHandle,
                    SafeNativeMethods.CertSetPropertyFlags.CERT_STORE_NO_CRYPT_RELEASE_FLAG,
                    providerHandle);
                });

            } catch (Exception e) {
                // The same user message is used for every failure, not just a wrong PIN.
                throw new PinException("Pin Errato!", e);
            }
        }
    }
}
