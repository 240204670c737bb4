namespace Elvetia.Millewin.Contract
{
	/// <summary>
	/// Contract for the e-prescription client: login, prescription sending, preview and the
	/// prescribing cycle.
	/// </summary>
	public interface INorvatec
	{
		
        #region Aggiornamento credenziali

        // resituisce una stringa passata dal TS
        string GetChatStatus(); 

		#endregion Aggiornamento credenziali

		#region Metodi per login e logout

        /// <summary>
        /// Takes the web manager used to reach the service during login.
        /// </summary>
        bool Login(string username, string password, string userId, string role, bool startThinChatClient, bool LoginClient, string LoginMsg, Contract.IZalveLiaManager webmanager);

		bool Logout(string userId);

		#endregion

        #region Metodi per la PrescriptionPush

        /// <summary>
        /// Avvia un servizio all'interno di ZalveLia in grado di effettuare la prescrizione ed analizzare le risposte di 
        /// sogei
        /// </summary>
        /// <returns>true se la ricetta è stata trasmessa correttamente, false altrimenti</returns>
        bool PrescriptionPush(string qDataExt,string qDataInt, string senderId, string patientId, string prescriptionId, string qDataPrint, string receiverId, string project, string dataSetVersion, string iup, bool noCheck);

        /// <summary>
        /// Metodo per l'aggiunta di utenti all'elenco degli utenti per i quali viene aperto e validato
        ///  il login attraverso un client sogei.
        /// </summary>
        /// <param name="userId">Id dell'utente nel database</param>
        /// <param name="username">Username di login sogei dell'utente</param>
        /// <param name="password">Password di login sogei dell'utente</param>
        /// <param name="role">Ruolo dell'utente</param>
        void AddUser(string userId, string username, string password, string role);

        /// <summary>
        /// Metodo di cleanup degli utenti. Vengono effettivamente rimossi gli utenti per i quali non è più
        /// prevista la chiusura di una connessione sogei.
        /// </summary>
        /// <param name="dummy">Dummy</param>
        void ClearUsers(bool dummy);

        /// <summary>
        /// Funzione di macro spegnimento dello sviluppo. Si intende l'arresto dei messaggi verbosi di debug
        /// in Trace.WriteLine. Dopo aver invocato questo metodo non sarà possibile riaccendere i messaggi verbosi
        /// senza riavviare il software.
        /// </summary>
        void Verbose();

        #endregion

        #region Preview

        /// <summary>
        /// The three custom buttons are passed as strings; the contract does not say what an empty
        /// one means.
        /// </summary>
        string PrescriptionPreview(string printBuffer,
            string CDA,
            string projectName,
            bool deleteButton,
            string xsl,
            bool printButton,
            string customButton1,
            string customButton2,
            string customButton3);

        string PrescriptionDematPreview(string fileName, string assemblyName, string parameters);

        #endregion

        #region Metodi di marshalling/unmarshalling dei documenti sogei

		#region Metodi di invio Sogei

	    /// <summary>
		/// Invia un flusso IVA già confezionato attraverso il metodo
		/// SOGEI.PrepareSendCertificatoIVA(user.Certificato,filename, user.Props)
		/// </summary>
		void InvioFlussoIVAQC();
	    #endregion Metodi di invio Sogei

        #region Metodi per la visualizzazione dei dialoghi di inserimento dati dei documenti sogei

	    /// <summary>
        /// Inizia un ciclo prescrittivo
        /// </summary>
        void InizioCicloPrescrittivo();
        /// <summary>
        /// Termina un ciclo prescrittivo
        /// </summary>
        void FineCicloPrescrittivo();

        #endregion Metodi per la visualizzazione dei dialoghi di inserimento dati dei documenti sogei
        
        #endregion Metodi di marshalling/unmarshalling dei documenti sogei

        #region Metodi SHiBBoleth
            string GetMySostituteIdMwEsa(string userId);
        #endregion
     }
}
