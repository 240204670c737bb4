/*
 * Base class for the cores that talk to a regional health-record service. Concrete subclasses
 * implement the abstract operations: consent reporting and status, metadata reporting, document
 * search, retrieval and sending, and record status. Each operation returns an Outcome or a type
 * derived from it, so errors travel in Code and Error rather than as exceptions. The class also
 * supplies shared helpers for those implementations: endpoint building from a domain fixed at
 * construction, a token cache keyed by username, PIN encryption with a configured certificate,
 * translation of exception messages into an Outcome, and classification of outcome codes. Logging
 * is forwarded to delegates set through the ILoggable setters. The exception and file delegates
 * are also copied into static utility delegates, so the last core to set them affects the whole
 * process.
 */
using Eu.Teltaza.MilleCommons.Utility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using FSEINI.Entities;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Configuration;
using System.IO;
using Eu.Teltaza.MilleCommons.Beans;
using FSEINI.Interface;
using log4net;
using CommonUtils.Utils.FSEINI;
using FSEINI.Utils;
using Practitioner = FSEINI.Entities.Practitioner;
using Patient = FSEINI.Entities.Patient;

namespace FSEINI.Cores
{ 
    /// <summary>
    /// Contiene un'implementazione di base che può essere estesa dai core.
    /// </summary>
    public abstract class AbstractCore : IFSEINICore, ILoggable
    {
        /// <summary>
        /// Stored exactly as passed to the constructor, so it is null when the caller omits it.
        /// </summary>
        internal Dictionary<string, object> RegionalParams { get; set; }
        
        /// <summary>
        /// Logger.
        /// </summary>
        protected static ILog Logger = null;
        /// <summary>
        /// Shared logger, named after LanvedorCore whichever subclass is running.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(LanvedorCore));

        /// <summary>
        /// Il codice di ritorno che rappresenta una risposta senza errori.
        /// </summary>
        public static readonly string OK_CODE = "0000";

        /// <summary>
        /// Il codice di ritorno che rappresenta una risposta con warnings.
        /// </summary>
        public static readonly string WARNINGS_CODE = "0001";

        /// <summary>
        /// Il codice di ritorno che rappresenta una risposta con errori.
        /// </summary>
        public static readonly string ERRORS_CODE = "9999";

        /// <summary>
        /// Date-only pattern; the two combined formats below build on it.
        /// </summary>
        protected static readonly string DATE_FORMAT = "yyyyMMdd";
        /// <summary>
        /// Evaluates to "yyyyMMddHHmmss". It is declared after DATE_FORMAT, which static
        /// initialisation order requires, otherwise it would concatenate null.
        /// </summary>
        protected static readonly string DATE_AND_TIME_FORMAT = String.Concat(DATE_FORMAT, "HHmmss");
        /// <summary>
        /// Evaluates to "yyyyMMddHHmm", the same as the previous format without seconds.
        /// </summary>
        protected static readonly string DATE_AND_TIME_FORMAT_NO_SECS = String.Concat(DATE_FORMAT, "HHmm");
        /// <summary>
        /// Uses a two-digit year, unlike the formats above.
        /// </summary>
        protected static readonly string DATE_AND_TIME_FORMAT_BRINORIA = "yyMMddHHmmss";

        /// <summary>
        /// Static, so every core instance of every subclass in the process shares one cache. Values
        /// are opaque objects, and the shown code never removes an entry.
        /// </summary>
        private static Dictionary<string, object> tokenCache = new Dictionary<string, object>();

        /// <summary>
        /// Holds the base address with any single trailing slash removed, so BuildEndpoint can add
        /// exactly one separator.
        /// </summary>
        private string domain = String.Empty;

        /// <summary>
        /// Only one trailing slash is stripped: "host/api/" becomes "host/api", but "host/api//"
        /// becomes "host/api/". A null, empty or whitespace domain is stored unchanged.
        /// </summary>
        public AbstractCore(string domain, Dictionary<string, object> regionalParams = null)
        {
            RegionalParams = regionalParams;
            if (!String.IsNullOrWhiteSpace(domain) && domain.EndsWith("/"))
            {
                this.domain = domain.Substring(0, domain.Length - 1);
            }
            else
            {
                this.domain = domain;
            }
        }

        /// <summary>
        /// Each operation below is implemented per core. The retrieval and status results derive
        /// from Outcome so that failures can be returned in place of data.
        /// </summary>
        public abstract Outcome ConsentsReport(
            Practitioner practitioner,
            Proxy proxy,
            string idInformativa,
            PatientConsents consensiPaziente);

        public abstract Outcome MetadataReport(
            Practitioner practitioner,
            Proxy proxy,
            Patient patient,
            string patientIdentifier,
            string base64PatientSummary,
            string idUnivocoDocEsistente,
            string documentType);

        public abstract Document DocumentRetrieval(
            Practitioner practitioner,
            Proxy proxy,
            string patientIdentifier,
            string idDocumento,
            string idRepository,
            string idOrganizzazione,
            string typeCode);

        public abstract InformativeDocument InformativeDocumentRetrieval(
            Practitioner practitioner,
            string patientFiscalCode,
            DateTime patientBirthDate,
            Proxy proxy,
            string idInformativa);

        public abstract DocumentsInfoList DocumentsSearch(
            Practitioner practitioner,
            Proxy proxy,
            string patientIdentifier,
            DateTime? start,
            DateTime? finish,
            string documentTypeFilter,
            string documentType);

        public abstract PatientConsents ConsentsStatus(
            Practitioner practitioner,
            Proxy proxy,
            string codiceFiscaleAssistito,
            DateTime patientBirthDate,
            List<string> legalGuardianFiscalCodes);

        public abstract Outcome MetadataReportOutcome(
            Practitioner practitioner,
            Proxy proxy,
            DateTime start,
            DateTime finish);

        public abstract FseStatus GetFseStatus(Practitioner pratictioner, Proxy proxy, string patientIdentifier);

        /// <summary>
        /// This is the only operation that takes no Proxy.
        /// </summary>
        public abstract Outcome DocumentSend(
            Practitioner pratictioner,
            string patientIdentifier,
            byte[] pdf,
            string visibility,
            bool isSSN,
            string versionInfo,
            string uniqueIdToSend,
            string uniqueIdToUpdateOrDelete,
            string entryUUIDToUpdateOrDelete,
            string workflowInstanceId,
            string classCode,
            string typeCode,
            ServiceEnum service);

        /// <summary>
        /// Costruisce un URL a partire dal dominio e da un contesto.
        /// </summary>
        /// <param name="context">Contesto.</param>
        /// <returns></returns>
        protected string BuildEndpoint(string context)
        {
            // The domain has no trailing slash, so exactly one separator results either way. With
            // domain "host/api", both "fse" and "/fse" give "host/api/fse". A null context throws
            // when StartsWith is called.
            string result;
            if (context.StartsWith("/"))
            {
                result = domain + context;
            }
            else 
            {
                result = domain + "/" + context;
            }
            return result;
        }

        /// <summary>
        /// Returns null both for an unknown username and for a stored null token, so callers cannot
        /// tell the two apart. A null username makes the dictionary throw ArgumentNullException.
        /// </summary>
        protected object GetToken(string username)
        {
            if (tokenCache.ContainsKey(username))
            {
                return tokenCache[username];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites any token already stored for the same username, and the new value is visible
        /// to all instances.
        /// </summary>
        protected void StoreToken(string username, object token)
        {
            tokenCache[username] = token;
        }

        /// <summary>
        /// The code comes second in the output: ToMsg("0001", "Warning") gives "Warning (0001)".
        /// </summary>
        protected string ToMsg(string codice, string esito)
        {
            return esito + " (" + codice + ")";
        }

        protected string _sEncryptPinCode(string pinCode)
        {
            // encrypt
            // recupero path
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The configured value is appended to the base directory by plain concatenation. If
            // the key is absent, the path is just the base directory and reading it fails.
            string sCert_file = ConfigurationManager.AppSettings["cert.file"];
            // Make up the path by appending the subpath
            string sPath_Cert_file = baseDirectory + sCert_file;
            logger.Debug("Certificate file: " + sPath_Cert_file);
            // Only the certificate's public key is used. The cast below throws
            // InvalidCastException unless that key is exposed as RSACryptoServiceProvider.
            X509Certificate2 cert = new X509Certificate2(File.ReadAllBytes(sPath_Cert_file));
            Encoding enc = Encoding.Default;
            string certificate_buffer = enc.GetString(File.ReadAllBytes(sPath_Cert_file));
            return MilleUtils.EncryptBase64((RSACryptoServiceProvider)cert.PublicKey.Key, pinCode);
        }

        /// <summary>
        /// Checks are case-insensitive substring matches, tried in order, and the first match wins.
        /// For example, "Password scaduta, utente disabilitato" maps to the expired-password
        /// message. Code is always "MWIN", and Message and Warning stay empty as set by Outcome's
        /// constructor. A null message throws on ToLower.
        /// </summary>
        protected Outcome ExceptionParseEx(string ex_message)
        {
            bool lockAccount = false;
            string err_msg = string.Empty;
            Outcome esito = new Outcome();
            if(ex_message.ToLower().Contains("rejected by policy"))
            {
                err_msg = FSEINIMessage.MSG_AUTHENTICATION_ERROR;
            }
            else if (ex_message.ToLower().Contains("password scaduta"))
            {
                // LockAccount is set only for expired password, invalid credentials, disabled user
                // and invalid user. The other recognised cases leave it false.
                lockAccount = true;
                err_msg = FSEINIMessage.MSG_PASSW_EXPIRED;
            }
            else if(ex_message.ToLower().Contains("utente scaduto"))
            {
                err_msg = FSEINIMessage.MSG_USER_DISABLED;
            }
            else if (ex_message.ToLower().Contains("credenziali invalide"))
            {
                lockAccount = true;
                err_msg = FSEINIMessage.MSG_CRED_NOT_VALID;
            }
            else if (ex_message.ToLower().Contains("utente disabilitato"))
            {
                lockAccount = true;
                err_msg = FSEINIMessage.MSG_USER_DISABLED;
            }
            else if (ex_message.ToLower().Contains("utente non valido"))
            {
                lockAccount = true;
                err_msg = FSEINIMessage.MSG_CRED_NOT_VALID;
            }
            else if (ex_message.ToLower().Contains("unauthorized"))
            {
                err_msg = FSEINIMessage.MSG_AUTHENTICATION_ERROR;
            }
            else if(ex_message.ToLower().Contains("timeout")  || ex_message.ToLower().Contains("timed out"))
            {
                err_msg = FSEINIMessage.MSG_SERV_NON_RAGG_TIMEOUT;
            }
            else
            {
                // Unrecognised text is passed through with a prefix, and LockAccount stays false.
                err_msg = "Errore: " + ex_message;
            }
            esito.LockAccount = lockAccount;
            esito.Code = "MWIN";
            esito.Error = err_msg;
            return esito;
        }

        /// <summary>
        /// True for any code other than the three constants. For example, the "MWIN" code from
        /// ExceptionParseEx counts as unknown. The helpers are called in sequence and log when they
        /// match.
        /// </summary>
        protected bool IsOutcomeUnknown(Outcome esito)
        {
            return !HasOutcomeNoProblems(esito) && !HasOutcomeWarnings(esito) && !HasOutcomeErrors(esito);
        }

        /// <summary>
        /// Warnings count as success: "0001" gives true, while "9999" and "MWIN" give false.
        /// </summary>
        protected bool IsOutcomeOk(Outcome esito)
        {
            return HasOutcomeNoProblems(esito) || HasOutcomeWarnings(esito);
        }

        protected bool HasOutcomeNoProblems(Outcome esito)
        {
            // The comparison is ordinal and exact, so "0000 " or a null Code does not match.
            bool noProblems = esito.Code == AbstractCore.OK_CODE;
            if (noProblems) logger.Info("response has no errors or warnings");
            return noProblems;
        }

        protected bool HasOutcomeWarnings(Outcome esito)
        {
            bool warnings = esito.Code == AbstractCore.WARNINGS_CODE;
            if (warnings) logger.Info("response has warnings");
            return warnings;
        }

        protected bool HasOutcomeErrors(Outcome esito)
        {
            bool errors = esito.Code == AbstractCore.ERRORS_CODE;
            if (errors) logger.Error("response has errors");
            return errors;
        }

        /// <summary>
        /// Uses the local DateTime.Today and ignores the time of day in birthDate. Someone born
        /// exactly 18 years before today gets years = 18 and is not underage; a birth one day later
        /// decrements to 17.
        /// </summary>
        protected bool IsUnderaged(DateTime birthDate)
        {
            DateTime now = DateTime.Today;

            int years = now.Year - birthDate.Year;
            if (birthDate.Date > now.AddYears(-years)) 
            {
                years--;
            }
            return years < 18;
        }

        /// <summary>
        /// Exact, case-sensitive matches map each listed code to one of six groups. For example,
        /// "60591-5" gives "SUM". Any unlisted code gives an empty string, and a null argument
        /// throws.
        /// </summary>
        protected string Middle2HighDocumentType(string middleDocumentType)
        {
            //PRS
            if (middleDocumentType.Equals("57833-6") || middleDocumentType.Equals("57832-8") || middleDocumentType.Equals("57829-4"))
            {
                return "PRS";
            }
            //SUM
            else if (middleDocumentType.Equals("60591-5"))
            {
                return "SUM";
            }
            //REF
            else if (middleDocumentType.Equals("68604-8") || middleDocumentType.Equals("11502-2") || middleDocumentType.Equals("11488-4") || middleDocumentType.Equals("59258-4") || middleDocumentType.Equals("34105-7") || middleDocumentType.Equals("11526-1"))
            {
                return "REF";
            }
            //PRE
            else if (middleDocumentType.Equals("81223-0") || middleDocumentType.Equals("29304-3"))
            {
                return "PRE";
            }
            //ESE
            else if (middleDocumentType.Equals("57827-8"))
            {
                return "ESE";
            }
            //CNT
            else if (middleDocumentType.Equals("68814-3"))
            {
                return "CNT";
            }
            else
            {
                return string.Empty;
            }
        }

        #region ILoggable

        /// <summary>
        /// These setters only assign the matching properties; the exception and file properties
        /// also update the static utility delegates.
        /// </summary>
        public void SetDelegateLogFunction(LogFunction logFunction)
        {
            DelegateLogFunction = logFunction;
        }

        public void SetDelegateLogExFunction(LogExFunction logExFunction)
        {
            DelegateLogExFunction = logExFunction;
        }

        public void SetDelegateLogFileFunction(LogFileFunction logFileFunction)
        {
            DelegateLogFileFunction = logFileFunction;
        }

        public LogFunction DelegateLogFunction { get; set; } = null;

        private LogExFunction _delegateLogEx;
        /// <summary>
        /// The setter also writes the static utility delegate, so setting it on one core changes
        /// the shared delegate for all of them.
        /// </summary>
        public LogExFunction DelegateLogExFunction 
        { 
            get => _delegateLogEx; 
            set 
            {
                this._delegateLogEx = value; 
                MilleUtils.DelegateLogFunction = value;
                MilleUtils.DelegateLogFunction = value;
            }
        }

        private LogFileFunction _delegateLogFile;        
        /// <summary>
        /// The setter also writes the static utility file delegate, shared process-wide in the same
        /// way.
        /// </summary>
        public LogFileFunction DelegateLogFileFunction
        { 
            get => _delegateLogFile; 
            set 
            {
                this._delegateLogFile = value; 
                MilleUtils.DelegateLogFileFunction = value;
                MilleUtils.DelegateLogFileFunction = value;
            }
        }

        /// <summary>
        /// Does nothing when no exception delegate is set. With an empty loggerName, the name of
        /// the calling method, read from the stack frame one level up, is used. The other
        /// level-specific methods follow the same pattern.
        /// </summary>
        protected void LogDebug(string logString, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Debug, loggerName, null);
            }
        }

        protected void LogInfo(string logString, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Info, loggerName, null);
            }
        }

        protected void LogWarn(string logString, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Warn, loggerName, null);
            }
        }

        protected void LogError(string logString, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Error, loggerName, null);
            }
        }

        protected void LogFatal(string logString, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Fatal, loggerName, null);
            }
        }
        
        /// <summary>
        /// Same as the plain level methods, but also passes the exception, which may be null, to
        /// the delegate.
        /// </summary>
        protected void LogExceptionDebug(string logString, Exception ex = null, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Debug, loggerName, ex);
            }
        }

        protected void LogExceptionInfo(string logString, Exception ex = null, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Info, loggerName, ex);
            }
        }

        protected void LogExceptionWarn(string logString, Exception ex = null, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Warn, loggerName, ex);
            }
        }

        protected void LogExceptionError(string logString, Exception ex = null, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Error, loggerName, ex);
            }
        }

        protected void LogExceptionFatal(string logString, Exception ex = null, string loggerName = "")
        {
            if (DelegateLogExFunction != null)
            {
                loggerName = string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName;
                DelegateLogExFunction(logString, LogLevel.Fatal, loggerName, ex);
            }
        }

        /// <summary>
        /// The file name comes from LogCommon for the service and extension, and the content is
        /// appended, since the overwrite flag is false.
        /// </summary>
        protected void LogRequest(string logString, string service, string fileExt = ".xml")
        {
            if (DelegateLogFileFunction != null)
            {
                DelegateLogFileFunction(logString, LogCommon.GetRequestFilename(service, fileExt), false);
            }
        }

        protected void LogResponse(string logString, string service, string fileExt = ".xml")
        {
            if (DelegateLogFileFunction != null)
            {
                DelegateLogFileFunction(logString, LogCommon.GetResponseFilename(service, fileExt), false);
            }
        }

        /// <summary>
        /// Passes the caller's relative file name and overwrite flag through unchanged.
        /// </summary>
        protected void LogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            if (DelegateLogFileFunction != null)
            {
                DelegateLogFileFunction(logString, relFileName, bOverwriteMode);
            }
        }
        /// <summary>
        /// Writes the document's OuterXml. A null document throws only when a file delegate is set.
        /// </summary>
        protected void LogFile(XmlDocument logXmlDocument, string relFileName, bool bOverwriteMode)
        {
            if (DelegateLogFileFunction != null)
            {
                DelegateLogFileFunction(logXmlDocument.OuterXml, relFileName, bOverwriteMode);
            }
        }

        #endregion ILoggable

        protected const string CRLF = "\r\n";
    }
}
