/*
 * Server address, user name and password for a proxy, all plain strings.
 */
namespace RemoteServicesCommons.Models.FSEINI
{
    public class Proxy
    {
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
