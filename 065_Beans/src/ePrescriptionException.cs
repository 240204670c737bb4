using System;

namespace Beans
{
    /// <summary>
    /// Definisce il tipo di errore di un'ePrescription
    /// </summary>
    public enum ePrescriptionErrorType
    {
        /// <summary>
        /// Comportamento inaspettato, causato da un'eccezione
        /// </summary>
        ExceptionBehaviour,

        /// <summary>
        /// Comportamento inaspettato, causato da inconsistenza dei dati
        /// </summary>
        TreatmentBehaviour,
        // Values the callers name
        FirmaNonValida,
        ErroreValidazioneContenuto,
        UserNameOrPasswordNotValid,
        InvalidCertPin,
        credentials_invalid,
        NoCredentials,
        UserError,
        ClientCertificateAutenticationFailed,
        PasswordExpired,
        UserExpired,
        ServerNotResponding,
        InvalidCredentials,
        InvalidCert,
        rejected_by_policy,
        password_expired,
        user_disabled,
        server_unreachable
    }

    /// <summary>
    /// Eccezione sollevata durante l'esecuzione di una ePrescription
    /// </summary>
    [Serializable]
    public class ePrescriptionException : Exception
    {
        /// <summary>
        /// Stays at the first enum value, ExceptionBehaviour, unless the typed constructor is used.
        /// </summary>
        private ePrescriptionErrorType errortype;

        /// <summary>
        /// Crea un'eccezione con messaggio vuoto
        /// </summary>
        public ePrescriptionException() { }

        /// <summary>
        /// Crea un'eccezione con il messaggio specificato
        /// </summary>
        /// <param name="message">Messaggio dell'errore</param>
        public ePrescriptionException(string message) : base(message) { }

        /// <summary>
        /// Crea un'eccezione conla causa e il messagio specificati
        /// </summary>
        /// <param name="message">Il messaggio dell'errore</param>
        /// <param name="inner">La causa scatenante</param>
        public ePrescriptionException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Costruttore usato in deserializzazione
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ePrescriptionException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        { }


        /// <summary>
        /// Crea un'eccezione con la la causa e il messaggio specificati
        /// </summary>
        /// <param name="errortype"></param>
        /// <param name="message"></param>
        public ePrescriptionException(ePrescriptionErrorType errortype,string message)
            : base(message)
        {
            // Only this constructor sets the error type.
            this.errortype = errortype;
        }

        /// <summary>
        /// Ottiene il tipo di errore verificatosi 
        /// </summary>
        public ePrescriptionErrorType ErrorType { get { return errortype; } }

    }
}
