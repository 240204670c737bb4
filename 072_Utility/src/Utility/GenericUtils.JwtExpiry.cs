using System;
using Newtonsoft.Json.Linq;

namespace Utility
{
    public static partial class GenericUtils
    {
        /// <summary>
        /// A well-formed JWT that is still valid timeLeftForExpire seconds from now (no exp: always
        /// valid).
        /// </summary>
        public static bool IsValidJwt(string token, int timeLeftForExpire)
        {
            if (!IsValidJwt(token)) return false;
            var exp = JObject.Parse(B64Url(token.Split('.')[1]))["exp"];
            return exp == null || DateTimeOffset.FromUnixTimeSeconds((long)exp) > DateTimeOffset.UtcNow.AddSeconds(timeLeftForExpire);
        }
    }
}
