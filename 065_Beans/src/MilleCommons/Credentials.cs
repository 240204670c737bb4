namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Account used to sign in to a regional service (the fields Credenziali hands on through
    /// GetCredenzialiDemat).
    /// </summary>
    public interface ICredentials
    {
        string IdCredenziali { get; set; }
        string CodiceFiscaleIntestatario { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Pincode { get; set; }
        string ProxyServer { get; set; }
        string ProxyUsername { get; set; }
        string ProxyPassword { get; set; }
        bool ProxyEnabled { get; set; }
    }

    /// <summary>
    /// The credentials given to a gate for one send.
    /// </summary>
    public class Credentials : ICredentials
    {
        public string IdCredenziali { get; set; }
        public string CodiceFiscaleIntestatario { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Pincode { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public bool ProxyEnabled { get; set; }
    }
}
