/*
 * Proxy server and credentials that every abstract core operation except DocumentSend takes as a
 * parameter.
 */
namespace FSEINI.Entities
{
    public class Proxy
    {
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
