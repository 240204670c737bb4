using Freenet.Commons;
using FreenetClient.Commons;


namespace FreenetClient
{
    /// <summary>
    /// Freenet Client Interface
    /// </summary>
    public interface IFreenetClient
    {

        /// <summary>
        /// metodo che restituisce il token attraverso l'uso di clientId e client secret
        /// </summary>
        /// <param name="url">url per parlare con freenet</param>
        /// <param name="clientId">client id definito da freenet</param>
        /// <param name="clientSecret">client secret definito da freenet</param>
        /// <param name="scope">scope definito per il client</param>
        /// <param name="applicant">applicant</param>
        /// <param name="owner">owner</param>
        string GetToken(string url, string clientId, string clientSecret, string scope, string applicant, string owner);



        /// <summary>
        /// Metodo di ricerca generico
        /// </summary>
        /// <param name="baseUrl">baseurl di freenet</param>
        /// <param name="token">token di accesso</param>
        /// <param name="message">messaggio di ricerca con senderId,tipo argomento fhir e codice primario</param>
        FreenetData Search(string baseUrl, string token, FreenetData message);

        /// <summary>
        /// Metodo di updating generici
        /// </summary>
        /// <param name="baseUrl">baseurl di freenet</param>
        /// <param name="token">token di accesso</param>
        /// <param name="message">messaggio da aggiornare con senderid tipo di argoemqnto fhir e payload</param>
        FreenetData Update(string baseUrl, string token, FreenetData message);


        /// <summary>
        /// metodo per il recupero di singolo argomento
        /// </summary>
        /// <param name="baseUrl">url per parlare con freenet</param>
        /// <param name="token">token attenuto dall'auth</param>
        /// <param name="message">messaggio da recuperare con senderid, tipo di argomento fhir e identificativo</param>
        FreenetData Get(string baseUrl, string token, FreenetData message);



    }
}
