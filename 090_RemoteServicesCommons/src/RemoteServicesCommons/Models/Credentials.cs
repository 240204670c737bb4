/*
 * Login data kept as plain strings: username, password, pin code and a credential type.
 */
namespace RemoteServicesCommons.Models
{
    //basic
    public class Credentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Pincode { get; set; }
        public string Credentialtype { get; set; }
    }
}
