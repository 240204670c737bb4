namespace SoapManager.Extensions
{
    using System;
    using System.IdentityModel.Tokens;
    using System.IdentityModel.Tokens.Jwt;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Certificate Extensions
    /// </summary>
    internal static class CertificateExtensions
    {
        #region Methods

        /// <summary>
        /// Checks the expiration of the token
        /// </summary>
        /// <param name="accessToken">The jwt token</param>
        /// <returns>False in case of expired token</returns>
        internal static bool IsTokenValid(this string accessToken)
        {
            // Any failure while parsing, including a null, empty or malformed token, is reported
            // as an expired token rather than thrown.
            try
            {
                // Decode the token.
                var jsonToken = new JwtSecurityToken(accessToken);

                // Get the expiration date.
                var validTo = jsonToken.ValidTo;

                // Convert the expiration date in local timezone.
                return validTo.ToLocalTime() >= DateTime.Now;
            }
            catch (Exception)
            {
                // return invalid token
                return false;
            }
        }

        /// <summary>
        /// Calculate the sha-256 thumbprint
        /// </summary>
        /// <param name="rawData">The data to hash</param>
        /// <param name="certificate">The x509 certificate</param>
        /// <returns>The thumbprint</returns>
        internal static string GetSha256Thumbprint(this byte[] rawData, X509Certificate2 certificate)
        {
            try
            {
                byte[] thumb;

                // The hash object is disposed as soon as the digest is computed; the digest is
                // always 32 bytes, so the result is 64 characters once separators are removed.
                using (SHA256Managed SHA256 = new SHA256Managed())
                {
                    thumb = SHA256.ComputeHash(rawData);
                }

                // BitConverter yields uppercase pairs joined by separators; the separator is
                // removed and the text lowercased so the fingerprint compares as plain lowercase
                // hex.
                return BitConverter.ToString(thumb).Replace(StringResources.Get(386973770 ^ 386980746), string.Empty).ToLower();
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this line.
                throw ex;
            }
        }
        #endregion Methods
    }
}
