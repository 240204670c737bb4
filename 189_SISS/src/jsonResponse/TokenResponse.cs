/*
 * Token data deserialized from the token service. Setting expires_in also records a local expiry
 * time, and JsonIgnore keeps expireDate and isRefreshed out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace SISS.jsonResponse
{
    public class TokenResponse
    {
        private int expires;
        public string access_token { get; set; }

        public string refresh_token { get; set; }

        public string scope { get; set; }

        public string token_type { get; set; }

        public int expires_in
        {
            get { return expires; }
            set
            {
                expires = value;
                // The expiry is counted from the moment the value is set, for example during
                // deserialization. A value of 3600 puts expireDate one hour after that moment.
                expireDate = DateTime.Now.AddSeconds(value);
            }
        }
        [JsonIgnore()]
        public System.DateTime expireDate { get; set; }
        [JsonIgnore()]
        public bool isRefreshed { get; set; }
    }
}
