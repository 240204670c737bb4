namespace SyncClient
{

     /// <summary>
     /// interfaccia del SyncClient
     /// </summary>
     public interface ISync
    {            
        /// <summary>
        /// sincronizza informazioni dell'utente specificato dal cloud all'amman
        /// </summary>
        /// <param name="userIdEsa">codice fiscale dell'utente da sincronizzare </param>    
        bool SyncUser(string userIdEsa, bool fromCloud);


        /// <summary>
        /// sincronizza informazioni delle agende dell'utente specificato dal cloud all'amman
        /// </summary>
        /// <param name="userIdEsa">codice fiscale dell'utente da sincronizzare </param>    
        bool SyncAgendae(string userIdEsa, bool fromCloud);

        /// <summary>
        /// sincronizza informazioni dell'utente specificato dal cloud all'amman ricercandolo per username
        /// </summary>
        /// <param name="codiceFiscale">username dell'utente da sincronizzare </param>
        bool SyncUserByCF(string codiceFiscale);

        /// <summary>
        /// sincronizza informazioni del paziente specificato
        /// </summary>
        /// <param name="patientIdEsa">codice fiscale del paziente da sincronizzare </param>
        /// <param name="fromServer">true = sincronizza Amman 2only; false = sincronizza milleCore 2 Amman</param>    
        bool SyncPatient(string patientIdEsa, bool fromServer);

        /// <summary>
        /// ritorna la versione dell'AmmanSyncClient.dll
        /// </summary>
        string Version();

        /// <summary>
        /// inizializza parametri di sincronizzazione. Utilizzato in Client-Server
        /// </summary>
        /// <param name="sync_user_name">username di un utente del piano di sinc.</param>
        /// <param name="sync_user_password">password dell'utente</param>
        bool Init(string sync_user_name, string sync_user_password);
        /// <summary>
        /// Overload of Init that takes a ready-made System.Net.WebProxy, so the caller builds and
        /// configures the proxy itself; the sync user name and password play the same role as in
        /// the two-argument form.
        /// </summary>
        bool Init(string sync_user_name, string sync_user_password, System.Net.WebProxy proxy);
        /// <summary>
        /// Overload of Init that describes the proxy by its parts: proxyenabled switches it on or
        /// off, and proxyserver, proxyusername and proxypassword give its address and credentials.
        /// </summary>
        bool Init(string sync_user_name, string sync_user_password, bool proxyenabled, string proxyserver, string proxyusername, string proxypassword);
    }
}
