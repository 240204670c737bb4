/*
 * Extension helpers that tell whether a JWT string's expiry is still ahead and give the lowercase
 * text form of a byte array's SHA-256 digest.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;

namespace App.Security
{
    internal static class TokenHashExtensions
    {
        internal static bool IsTokenNotExpired(this string c)
        {
            bool result;
            try
            {
                DateTime validTo = new JwtSecurityToken(c).ValidTo;
                // ValidTo is moved to local time to match DateTime.Now; an expiry equal to now
                // still counts as valid.
                result = validTo.ToLocalTime() >= DateTime.Now;
            }
            catch (Exception)
            {
                // A string that cannot be read as a JWT counts as expired instead of throwing.
                result = false;
            }
            return result;
        }

        internal static string ToSha256Hex(this byte[] c)
        {
            string result;
            try
            {
                byte[] digest;
                using (SHA256Managed sHA256Managed = new SHA256Managed())
                {
                    digest = sHA256Managed.ComputeHash(c);
                }
                // BitConverter.ToString gives dash-separated uppercase hex pairs before the
                // replace and lowercasing.
                result = BitConverter.ToString(digest).Replace("Ⓛ푊㩜䚗", string.Empty).ToLower();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
