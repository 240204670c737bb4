using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;

namespace Eu.Teltaza.MilleCommons.Utility
{
    public static partial class MilleUtils
    {
        /// <summary>
        /// The registered JWT claims: iss, sub, aud (when given), iat and nbf (when set), exp
        /// validityInMinutes after issuedAt (after now when issuedAt is not set).
        /// </summary>
        public static Dictionary<string, object> GetJwtDefaultReservedClaims(string issuer, string subject, string audience, int validityInMinutes, DateTime issuedAt, DateTime notBefore)
        {
            var claims = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(issuer)) claims["iss"] = issuer;
            if (!string.IsNullOrEmpty(subject)) claims["sub"] = subject;
            if (!string.IsNullOrEmpty(audience)) claims["aud"] = audience;
            if (issuedAt != DateTime.MinValue) claims["iat"] = ToUnixTime(issuedAt);
            if (notBefore != DateTime.MinValue) claims["nbf"] = ToUnixTime(notBefore);
            claims["exp"] = ToUnixTime((issuedAt != DateTime.MinValue ? issuedAt : DateTime.Now).AddMinutes(validityInMinutes));
            return claims;
        }

        /// <summary>
        /// header.payload.signature, base64url. The payload joins reservedClaims and claims; the
        /// header carries typ (tokenType), kid (keyId) and headerClaims. Signed RS256 with
        /// signingCertificate's key (algorithm, when given, must be RS256); unsigned ("none", empty
        /// signature) without a certificate.
        /// </summary>
        public static string CreateJwtString(Dictionary<string, object> reservedClaims, Dictionary<string, object> claims, X509Certificate2 signingCertificate, string algorithm, string tokenType, Dictionary<string, object> headerClaims, string keyId)
        {
            if (signingCertificate != null && !string.IsNullOrEmpty(algorithm) && algorithm != "RS256")
                throw new NotSupportedException("JWT algorithm " + algorithm);
            var header = new Dictionary<string, object> { ["alg"] = signingCertificate == null ? "none" : "RS256" };
            if (!string.IsNullOrEmpty(tokenType)) header["typ"] = tokenType;
            if (!string.IsNullOrEmpty(keyId)) header["kid"] = keyId;
            if (headerClaims != null) foreach (var h in headerClaims) header[h.Key] = h.Value;
            var payload = new Dictionary<string, object>();
            if (reservedClaims != null) foreach (var c in reservedClaims) payload[c.Key] = c.Value;
            if (claims != null) foreach (var c in claims) payload[c.Key] = c.Value;
            string unsigned = Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(header))) + "." + Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(payload)));
            if (signingCertificate == null) return unsigned + ".";
            using (var rsa = signingCertificate.GetRSAPrivateKey())
                return unsigned + "." + Base64Url(rsa.SignData(Encoding.ASCII.GetBytes(unsigned), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        private static long ToUnixTime(DateTime time) => new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();

        private static string Base64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
