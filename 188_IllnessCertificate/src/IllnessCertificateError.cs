/*
 * Defines the error categories, the user-facing message texts for the two caller variants, and the
 * exception type that validation and fault mapping throw. The mapping code picks
 * IllnessCertificateMessage or IllnessCertificateMessageNORLEBEX by the CalledFromNORLEBEX flag,
 * and every IllnessCertificateException carries one IllnessCertificateErrorType.
 */
namespace IllnessCertificate
{
	using System;

	/// <summary>
	/// ErrorCode
	/// </summary>
	public enum IllnessCertificateErrorType {
		/// <summary>
		/// InvalidParameters is used by the input checks and as the starting type in GetError; the
		/// fault mappers use ServerUnreachable, Unauthorized, PasswordExpired, RejectedByPolicy and
		/// UserDisabled.
		/// </summary>
		InvalidParameters,
		InvalidCertificate,
		InvalidCertificatePassword,
		ServerUnreachable,
		InvalidCertificatePresent,
        NoCertificatePresent,
        Unauthorized , 
        PasswordExpired, 
        RejectedByPolicy, 
        UserDisabled, 
        CertificateWarning
    }

    public class IllnessCertificateMessage
    {
        /// <summary>
        /// Messages shown for errors with the national service. IllnessCertificateMessageNORLEBEX holds
        /// the same keys for NORLEBEX callers.
        /// </summary>
        public static readonly string MSG_SERV_AUTHENTICATION_ERROR = "Credenziali SOGEI non abilitate per il servizio!\nTentativo di utilizzare un indirizzo IP non abilitato.\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070)!";
        public static readonly string MSG_SERV_NON_RAGG = "Il servizio non è raggiungibile!\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070)!";
        /// <summary>
        /// Text shown as is for a timeout outside NORLEBEX.
        /// </summary>
        public static readonly string MSG_SERV_NON_RAGG_TIMEOUT = "Il servizio non è raggiungibile!\nche cosa si è voluto controllare... il datatable oppure la connessione ?...(se è stato passato un datatable, ci deve essere almeno una riga...)\n";
        public static readonly string MSG_SERV_NON_RAGG_CRT_ACCODATO = "Il servizio non è al momento raggiungibile!\nIl servizio è attualmente sotto carico.\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070)!";
        public static readonly string MSG_SERV_PASSW_EXPIRED = "Password Scaduta !\nContattare l'amministratore di sistema.";
        public static readonly string MSG_SERV_CRED_NOT_VALID = "Credenziali SOGEI non valide !";
        public static readonly string MSG_SERV_USER_INVALID = "Utente non valido!";
        public static readonly string MSG_SERV_USER_DISABLED = "Utenza non attiva!";    
    }
    /// <summary>
    /// NORLEBEX counterparts; they must keep the same field names because the mapping methods choose the
    /// class by the region flag.
    /// </summary>
    public class IllnessCertificateMessageNORLEBEX
    {
        public static readonly string MSG_SERV_AUTHENTICATION_ERROR = "Credenziali Dalbeno non abilitate per il servizio!\nContattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
        public static readonly string MSG_SERV_NON_RAGG = "Il servizio non è raggiungibile!\nContattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
        public static readonly string MSG_SERV_NON_RAGG_TIMEOUT = "Il servizio non è raggiungibile!\nContattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
        public static readonly string MSG_SERV_NON_RAGG_CRT_ACCODATO = "Il servizio non è al momento raggiungibile!\nIl servizio non ha risposto entro il tempo massimo previsto dal sistema.\nQualora il problema persista, contattare il call center Dalbeno del progetto Medici in Rete (0432.557313)";
        public static readonly string MSG_SERV_PASSW_EXPIRED = "Password Scaduta !\nContattare l'amministratore di sistema.";
        public static readonly string MSG_SERV_CRED_NOT_VALID = "Credenziali Regione Friuli Venezia Giulia non valide !";
        public static readonly string MSG_SERV_USER_INVALID = "Utente non valido!";
        public static readonly string MSG_SERV_USER_DISABLED = "Utenza disattivata!";    
    }

    [Serializable()]
	public class IllnessCertificateException: Exception {
		/// <summary>
		/// The base Exception message is the type name, then ' : ', then the text, while the
		/// Message property below holds only the text. Example: (InvalidParameters, 'Medico Non
		/// Specificato!') gives the base message 'InvalidParameters : Medico Non Specificato!' and
		/// Message 'Medico Non Specificato!'.
		/// </summary>
		public IllnessCertificateException(IllnessCertificateErrorType type, string message) :
			 base (type.ToString() + " : " + message)
		{
			this.ErrorType = type;
            // Title repeats the type name, for example 'ServerUnreachable'.
            this.Title = type.ToString();
            this.Message = message;
		}
        public IllnessCertificateErrorType ErrorType { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Declared with new, so the text a caller sees depends on the static type: read through
        /// Exception it includes the prefix, read through IllnessCertificateException it does not.
        /// </summary>
        public new string Message { get; set; }
		/// <summary>
		/// The parameterless form reports ServerUnreachable with a generic text.
		/// </summary>
		public IllnessCertificateException() : this (IllnessCertificateErrorType.ServerUnreachable, "Errore Sconosciuto.") {			
		}
		public IllnessCertificateException(string message) : this (IllnessCertificateErrorType.ServerUnreachable, message) {			
		}
	}
}
