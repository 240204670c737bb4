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
        /// The shared-secret form (QUAVETIA): header.payload.signature, base64url, signed HS256 with
        /// secret; with a signing certificate the RS256 form above. tokenType and headerClaims are
        /// typed object so calls that pass null there keep the certificate overload.
        /// </summary>
        public static string CreateJwtString(Dictionary<string, object> reservedClaims, Dictionary<string, object> claims, X509Certificate2 signingCertificate, string secret, string algorithm, object tokenType, object headerClaims)
        {
            if (signingCertificate != null || string.IsNullOrEmpty(secret))
                return CreateJwtString(reservedClaims, claims, signingCertificate, algorithm, tokenType as string, headerClaims as Dictionary<string, object>, null);
            if (!string.IsNullOrEmpty(algorithm) && algorithm != "HS256")
                throw new NotSupportedException("JWT algorithm " + algorithm);
            var header = new Dictionary<string, object> { ["alg"] = "HS256" };
            if (tokenType is string typ && typ.Length > 0) header["typ"] = typ;
            if (headerClaims is Dictionary<string, object> extra) foreach (var h in extra) header[h.Key] = h.Value;
            var payload = new Dictionary<string, object>();
            if (reservedClaims != null) foreach (var c in reservedClaims) payload[c.Key] = c.Value;
            if (claims != null) foreach (var c in claims) payload[c.Key] = c.Value;
            string unsigned = Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(header))) + "." + Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(payload)));
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                return unsigned + "." + Base64Url(hmac.ComputeHash(Encoding.ASCII.GetBytes(unsigned)));
        }
    }
}
