/*
 * Provides what the X1V1 gateway needs around IHE operations: queue operation names, the assembly
 * of their request parameters, user messages for credential failures, and the gateway's exception
 * types. The first GetParametriFull overload resolves the requesting professional and the
 * patient's registry XML through the IMillewin instance, then hands them to the second overload.
 * The second overload picks the routing point via getPuntoParam, builds the IHE metadata through
 * DaoTools.GetMetadatiIHE, and writes both into the same dictionary it received and returns. The
 * message builders and exception classes stand alone and share no state.
 */
using Beans;
using Beans.Commons;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace X1V1
{
    /// <summary>
    /// Classe per definire tutti i valori delle costanti utilizzate per X1
    /// </summary>
    public class X1V1Common
    {
        #region CONSTS_PARAMETRI_QUEUE

        /// <summary>
        /// Operation names used as queue parameters, grouped by service; the strings are kept as
        /// they stand and must match what the receiving side expects.
        /// </summary>
        public const string DEMAT_SATPE = "sar-iti41";
        public const string DEMAT_RPLC = "sar-iti41-rplc";
        public const string DEMAT_GARROVO = "iti41mw";
        public const string DEMAT_SAASPE = "demAnnullaPrescritto";
        public const string ProvideAndRegister = "DocumentRepository_ProvideAndRegisterDocumentSetB";
        public const string DPCM_SAASPE = "dpcmAnnullaPrescritto";

        /// <summary>
        /// Each search or notification that has a paged form comes as a pair, the base name and its
        /// _continue name.
        /// </summary>
        public const string SAAAC = "QueryRicercaPaziente-direct";
        public const string SAAAC_continue = "QueryContinueRicercaPaziente-direct";

        public const string SAIN_globale = "NotificaVariazioniAnagrafiche-direct";
        public const string SAIN_globale_continue = "NotificaVariazioneAnagraficheNext-direct";

        public const string SAIN_globale_no_anagr_NAV = "MailListQuery";
        public const string SAIN_globale_no_anagr_DSUB = "DsubListQuery";

        public const string SAASN = "MailMessageRemove";

        public const string elenco_SARR = "PatientDocumentListQuery";
        public const string elenco_SARCPR = "iti-18";
        public const string SARR = "PatientDocumentQuery";

        public const string FISSA_APPUNTAMENTO = "PRSC_AR030101UV_Request_PRSC_IN030101UV01";
        public const string ANNULLA_APPUNTAMENTO = "PRSC_AR010300UV_Request_PRSC_IN010601UV01";

        public const string elenco_SLOT = "PRSC_AR040002IT01_Query_PRSC_IN040001IT01";

        public const string SASU_subscribe = "SASU_subscribe";

        public const string SASU_pullpoint = "SASU_pullpoint";

        public const string SAT59BIS = "SAT59BIS";

        #endregion CONSTS_PARAMETRI_QUEUE

        /// <summary>
        /// Convenience overload: reads the patient and requester ids from the parameters, loads the
        /// objects the full overload needs, and returns the same dictionary with Punto and IHE
        /// added.
        /// </summary>
        public static Dictionary<string, QueueParameter> GetParametriFull(Dictionary<string, QueueParameter> parametri, bool isForDemat, string idProgetto, string document, DaoTools.DocumentTypes documentType, IMillewin _millewin)
        {
            // Both ids are read from the incoming parameters, so CodiceFiscaleAssistito and
            // IdMwAppUserIntestatarioMw must already be present.
            IdMwUser idMwCodiceFiscaleAssistito = IdMwUser.GetIdMw(parametri.GetParameter(X1V1.X1V1Consts.CodiceFiscaleAssistito));
            IdMwUser idMwIntestatarioRichiesta = IdMwUser.GetIdMw(parametri.GetParameter(X1V1.X1V1Consts.IdMwAppUserIntestatarioMw));

            User intestatario;
            // When the requester is the logged-in user, that user object is reused; any other id
            // goes through GetProfessionista.
            if (idMwIntestatarioRichiesta.Equals(_millewin.User.IdMw))
            {
                intestatario = (User)_millewin.User;
            }
            else
            {
                intestatario = _millewin.GetProfessionista(idMwIntestatarioRichiesta);
            }

            // The patient's registry data is passed on as an XML string, and the full overload
            // forwards it unchanged to the metadata builder.
            string xmlAssistitoMw = _millewin.GeneraXmlAnagraficaString(idMwCodiceFiscaleAssistito);
            // GetUserDemat turns the resolved user into the Practitioner form that the full
            // overload and the metadata builder take.
            return GetParametriFull(parametri, isForDemat, idProgetto, document, documentType, intestatario.GetUserDemat(), xmlAssistitoMw);
        }

        /// <summary>
        /// Aggiunge i parametri necessari alle operazioni IHE
        /// </summary>
        public static Dictionary<string, QueueParameter> GetParametriFull(Dictionary<string, QueueParameter> parametri, bool isForDemat, string idProgetto, string document, DaoTools.DocumentTypes documentType, Practitioner intestatarioMw, string xmlAssistitoMw)
        {
            // Only the IdEsa part of the patient id is passed on to the metadata builder.
            IdMwUser codiceFiscaleAssistito = IdMwUser.GetIdMw(parametri.GetParameter(X1V1.X1V1Consts.CodiceFiscaleAssistito));
            string idMwAppUserIntestatario = parametri.GetParameter(X1V1.X1V1Consts.IdMwAppUserIntestatarioMw);
            string service = parametri.GetParameter(X1V1.X1V1Consts.Service);
            string punto = parametri.GetParameter(X1V1.X1V1Consts.Punto);

            // The routing point is resolved before the metadata is built, but only the resolved
            // value is stored, at the end.
            punto = getPuntoParam(punto, idProgetto, idMwAppUserIntestatario, isForDemat, service);

            // The parameters are encoded and then decoded back, and the result goes to the
            // metadata builder as additional values.
            var additionalMW = parametri.EncodeParameters().DecodeFromParamsXml();

            // The metadata combines the patient, requester, project, document content and document
            // type in one value that is stored under the IHE key.
            var ihe = DaoTools.GetMetadatiIHE(codiceFiscaleAssistito.IdEsa, xmlAssistitoMw, intestatarioMw, idProgetto, idMwAppUserIntestatario, document, documentType, additionalMW);
            try
            {
                // The caller's dictionary is changed in place, and the return value is that same
                // instance, not a copy.
                parametri.AddParameter(X1V1.X1V1Consts.Punto, punto);
                parametri.AddParameter(X1V1.X1V1Consts.IHE, ihe);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return parametri;
        }

        /// <summary>
        /// Chooses the routing point from ordered rules where the first match wins; when none
        /// match, the requester id itself becomes the point and any incoming point is dropped.
        /// </summary>
        private static string getPuntoParam(string punto, string idProgetto, string idMwAppUserIntestatario, bool isForDemat, string service)
        {
            // An incoming point equal to this constant is kept and ends the checks, even for a
            // project or requester that a later rule would handle.
            if (punto == X1V1.X1V1Consts.DedalusSr)
            {
                punto = X1V1.X1V1Consts.DedalusSr;
            }
            else if (idProgetto == X1V1.X1V1Consts.Aurior)
            {
                punto = X1V1.X1V1Consts.DematAvic;
            }
            else if (isForDemat && idMwAppUserIntestatario == X1V1.X1V1Consts.Rtlt)
            {
                // The comparison is exact and case-sensitive against "True", so "true", null or
                // any other text selects RtltQry.
                if (service == bool.TrueString)
                {
                    punto = X1V1.X1V1Consts.Rtlt;
                }
                else
                {
                    punto = X1V1.X1V1Consts.RtltQry;
                }
            }
            else if (isForDemat && idMwAppUserIntestatario == X1V1.X1V1Consts.Dpcm)
            {
                // The test here is reversed: only the exact text "False" gives DematSar, and
                // "True", null or anything else gives DematSaasn.
                if (service == bool.FalseString)
                {
                    punto = X1V1.X1V1Consts.DematSar;
                }
                else
                {
                    punto = X1V1.X1V1Consts.DematSaasn;
                }
            }
            else
            {
                punto = idMwAppUserIntestatario;
            }

            return punto;
        }

        /// <summary>
        /// Builds the invalid-credentials message on two lines; a null or empty whereToVerify falls
        /// back to ProfiloSistema.
        /// </summary>
        public static string GetUserMessage_CredNotValid(string projectId, string whereToVerify)
        {
            // Example: projectId "P" with whereToVerify null gives a first line naming P and a
            // second line asking to check the ProfiloSistema profile.
            whereToVerify = !string.IsNullOrEmpty(whereToVerify) ? whereToVerify : X1V1.X1V1Consts.ProfiloSistema;
            return ("Attenzione: Le credenziali fornite per lo strumento " + projectId + " non sono valide.") + Environment.NewLine + "Verificare il profilo " + whereToVerify + " di sistema";
        }

        /// <summary>
        /// Same fallback as the other builders, but the second line tells the user to change the
        /// password from the profile.
        /// </summary>
        public static string GetUserMessage_PasswordExpired(string projectId, string whereToVerify)
        {
            whereToVerify = !string.IsNullOrEmpty(whereToVerify) ? whereToVerify : X1V1.X1V1Consts.ProfiloSistema;
            return "ATTENZIONE: La password per lo strumento " + projectId + " e' scaduta " + Environment.NewLine + "Cambiare la password dal profilo " + whereToVerify + " personale";
        }

        /// <summary>
        /// Account-locked message: the project name ends the first line and the profile to check
        /// goes on the second.
        /// </summary>
        public static string GetUserMessage_AccountLocked(string projectId, string whereToVerify)
        {
            whereToVerify = !string.IsNullOrEmpty(whereToVerify) ? whereToVerify : X1V1.X1V1Consts.ProfiloSistema;
            return ("Attenzione: L'account e' stato disattivato. Per lo strumento " + projectId) + Environment.NewLine + "Verificare il profilo " + whereToVerify + " di sistema";
        }

        /// <summary>
        /// Missing-credentials message, asking the user to enter the credentials of the named
        /// profile.
        /// </summary>
        public static string GetUserMessage_CredNotEntered(string projectId, string whereToVerify)
        {
            whereToVerify = !string.IsNullOrEmpty(whereToVerify) ? whereToVerify : X1V1.X1V1Consts.ProfiloSistema;
            return ("ATTENZIONE: Non hai inserito le credenziali per lo strumento " + projectId) + Environment.NewLine + "Specificare le credenziali del profilo " + whereToVerify + " di sistema";
        }
    }

    /// <summary>
    /// Eccezione generata nel login del gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1LoginException : Exception
    {
        /// <summary>
        /// Set only by the constructor that takes a LoginResponse; the other constructors leave it
        /// at the type's default value.
        /// </summary>
        private LoginResponse errortype;

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1LoginException()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1LoginException(string message) : base(message)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1LoginException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1LoginException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1LoginException(LoginResponse errortype, string message) : base(message)
        {
            // Lets a catch block branch on the kind of login failure through ErrorType and not on
            // the message text.
            this.errortype = errortype;
        }
        /// <summary>
        /// Ottiene il tipo di errore
        /// </summary>
        public LoginResponse ErrorType
        {
            get { return this.errortype; }
        }
    }

    /// <summary>
    /// Eccezione generata nella connessione del gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1ConnectionException : Exception
    {
        /// <summary>
        /// ctor
        /// </summary>
        public X1V1ConnectionException()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1ConnectionException(string message) : base(message)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1ConnectionException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1ConnectionException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Eccezione generata dall'accesso al gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1GatewayAccessException : Exception
    {
        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayAccessException()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayAccessException(string message) : base(message)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayAccessException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1GatewayAccessException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Eccezione generata dagli endpoints per ihe del gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1IHEException : Exception
    {
        /// <summary>
        /// ctor
        /// </summary>
        public X1V1IHEException()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1IHEException(string message) : base(message)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1IHEException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1IHEException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Eccezione generata dai metodi comuni del gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1CommonDataException : Exception
    {
        /// <summary>
        /// ctor
        /// </summary>
        public X1V1CommonDataException()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1CommonDataException(string message) : base(message)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1CommonDataException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1CommonDataException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Eccezione generata nei metodi estesi del gateway sanita X1V1
    /// </summary>
    [Serializable()]
    public class X1V1GatewayBaseException : Exception
    {
        /// <summary>
        /// Public field, empty by default; only the constructor that takes a code sets it to a
        /// caller value.
        /// </summary>
        public string Code;

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayBaseException()
        {
            this.Code = string.Empty;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayBaseException(string message) : base(message)
        {
            this.Code = string.Empty;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayBaseException(string message, Exception inner) : base(message, inner)
        {
            this.Code = string.Empty;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public X1V1GatewayBaseException(string message, string code) : base(message)
        {
            this.Code = string.Empty;
            this.Code = code;
            // The message goes to the debug log at ERROR level before the exception leaves the
            // constructor.
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("X1V1GatewayBaseException: " + this.Message, LogLevel.ERROR, "Exception.cs", "X1V1GatewayBaseException", 377);
            // The constructor throws the new instance itself, so creating it with a message and
            // code raises the exception right away and never returns to the caller.
            throw this;
        }

        /// <summary>
        /// ctor
        /// </summary>
        protected X1V1GatewayBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.Code = string.Empty;
        }
    }
}
