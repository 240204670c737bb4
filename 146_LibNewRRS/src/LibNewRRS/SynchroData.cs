namespace LibNewRRS
{
    /// <summary>
    /// Plain field bag describing one doctor's synchronisation job; GetSynchroData fills only
    /// codice_fiscale, source_db_name, source_host and source_endpoint, every other field stays at
    /// its default.
    /// </summary>
    public class SynchroData
    {
        public bool AllDB;
        public Synchro.synchro_type type;
        public string pa_medi;          //* PA/MEDI */
        public string username;         //* username  */
        public string parola;           //* password */
        public string codice_fiscale;   //* Codice Fiscale */
        /// <summary>
        /// GetSynchroData stores the server_rrs host here.
        /// </summary>
        public string source_host;      //* indirizzo del backend rrs */
        /// <summary>
        /// GetSynchroData stores the se_porta column here, so this holds the port.
        /// </summary>
        public string source_endpoint;  //* endpoint del backend rrs */
        public string source_db_name;   //* nome database del backend rrs */
        public string target_host;      //* indirizzo del frontend rrs */
        public string target_endpoint;  //* endpoint del frontend rrs */
        public string target_db_name;   //* nome database del frontend rrs */
        public string SQLscript;
        public RRS.type source_db_type;
        public RRS.type target_db_type; 
    }
}
