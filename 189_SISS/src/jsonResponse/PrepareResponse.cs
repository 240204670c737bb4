/*
 * Holds the session, password and URL from the login prepare step.
 */
using Newtonsoft.Json;

namespace SISS.jsonResponse
{
    public class PrepareResponse
    {
        public string session { get; set; }
        public string password { get; set; }
        public string url { get; set; }
    }
}
