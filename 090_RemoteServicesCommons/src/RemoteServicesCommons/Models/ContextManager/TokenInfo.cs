using System;

namespace RemoteServicesCommons.Models.ContextManager
{
    public class TokenInfo
    {
        private int expires;
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public string scope { get; set; }
        public string tokenType { get; set; }
        public int expires_in
        {
            get { return expires; }
            set
            {
                expires = value;
                // Evaluated when the setter runs: 3600 gives local now plus one hour. A later
                // expireDate assignment, including from JSON, overwrites it.
                expireDate = DateTime.Now.AddSeconds(value);
            }
        }
        public DateTime expireDate { get; set; } //non viene dal rest API ma diventa un helper per serializzare la data in cui il token scade (= now + expires_in)
        public bool isRefreshed { get; set; }
    }
}
