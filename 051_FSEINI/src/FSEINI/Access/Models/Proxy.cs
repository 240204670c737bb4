namespace FSEINI.Access.Models
{
    /// <summary>
    /// Mille Access 1.0.2 - Concessione di un servizio G2B
    /// </summary>
    public class Proxy
    {
        /// <summary>
        /// Url e porta eventuale del Server Proxy
        /// </summary>
        public string Server { get; set; }        
        /// <summary>
        /// [Opzionale] DirectoryDomain o username, nel caso del Server Proxy richieda l'identificazione del client
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// [Opzionale] Password dell'utenza 
        /// </summary>
        public string Password { get; set; }
    }
}
