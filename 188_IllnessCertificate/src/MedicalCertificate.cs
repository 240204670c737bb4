/*
 * Sends, corrects, cancels, searches and reprints illness certificates through the generated
 * CertificatiMedici SOAP client, and renders a certificate for printing. SendMgr picks send,
 * correct or cancel by TipoInvio. Each path checks credentials and data, builds a client with
 * ImpostaClient, fills a request from IllnessCertificateData, calls the service and copies the
 * receipt back into that same data object. ExceptionMessage or ExceptionMessageAmbiente turn
 * failures into IllnessCertificateException, and GetError does the same for a rejected receipt.
 * The static NORLEBEX flag and the logger are shared by every instance and set by the constructor,
 * so one instance must be created before any other member is used.
 */
using IllnessCertificate.CertificatiMediciServiceReference;
using DAO.Millewin;

using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Log;
using static Elvetia.Security.CertificateManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using TraceExtension;
using Utility;

namespace IllnessCertificate
{
    /// <summary>
    /// Wraps the certificate web service. Public operations mutate and return the
    /// IllnessCertificateData they are given rather than copying it, so callers see every
    /// normalisation, such as civic numbers split from streets, and every receipt field written
    /// back.
    /// </summary>
    public class MedicalCertificate
    {

        /// <summary>
        /// Static and assigned only by the constructor, so it stays null until the first instance
        /// is built. Every instance writes to the logger created last.
        /// </summary>
        static private log4net.ILog logger;

        /// <summary>
        /// Static, so one value governs all instances and every static helper. It is set by each
        /// constructor call and by the public property. When true, tax codes go out unencrypted,
        /// the NORLEBEX message set is used and residence and list requests change shape.
        /// </summary>
        static private bool calledFromNORLEBEX = false;

        /// <summary>
        /// Lets callers override the value the constructor derived from the region code. The next
        /// constructor call overwrites it again.
        /// </summary>
        static public bool CalledFromNORLEBEX
        {
            get { return calledFromNORLEBEX; }
            set { calledFromNORLEBEX = value; }
        }

        /// <summary>
        /// Construction has process-wide side effects: it resets the shared NORLEBEX flag and
        /// re-registers the logging repository. Two instances built for different regions therefore
        /// leave the flag matching whichever was built last.
        /// </summary>
        public MedicalCertificate(String codiceRegione)
        {
            // Only the exact string "060" sets the flag. Any other value clears it, including
            // null, since the call is made on the literal and not on the argument.
            MedicalCertificate.calledFromNORLEBEX = ("060".Equals(codiceRegione));
            // The log configuration is read from logCfg/acn.2.0.log.xml under the application base
            // directory, not the working directory.
            string strFilename = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "acn.2.0.log.xml");
            LoggerManager.AddToLogger("AcnDialog", new FileInfo(strFilename));
            logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");
        }

        /// <summary>
        /// Checks the minimum data needed to cancel a certificate. Every failing check is collected
        /// into one newline-separated message, so the caller sees all problems in a single
        /// InvalidParameters exception instead of only the first.
        /// </summary>
        static public void CheckDataAnnullamento(IllnessCertificateData data)
        {
            if (data.Medico == null) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Medico Non Specificato!");

            bool errore = false;
            String testoErrore = "";

            // Either identifier is enough to identify the doctor, since ImpostaMedico falls back
            // to the tax code when no PIN is given. Only when both are empty is this an error.
            if (string.IsNullOrEmpty(data.Medico.CodiceFiscale) && string.IsNullOrEmpty(data.Medico.PinCode))
            {
                errore = true;
                testoErrore += "PinCode Medico Non Specificato!\n";
            }

            // Cancellation addresses the certificate by the id a previous send stored in the
            // receipt, so that receipt must still be on the data object.
            if (string.IsNullOrEmpty(data.Receipt.IdCertificato))
            {
                errore = true;
                testoErrore += "ID Certificato non specificato!\n";
            }

            if (errore) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, testoErrore);
        }

        /// <summary>
        /// Validates a correction request. Doctor and worker must be present before any field is
        /// read, and the remaining checks accumulate into one message in the same way as
        /// CheckDataAnnullamento.
        /// </summary>
        static public void CheckDataRettifica(IllnessCertificateData data)
        {
            if (data.Medico == null) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Medico Non Specificato!");
            if (data.Lavoratore == null) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Lavoratore Non Specificato!");

            bool errore = false;
            String testoErrore = "";

            if (string.IsNullOrEmpty(data.Medico.Cognome))
            {
                errore = true;
                testoErrore += "Cognome Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Medico.Nome))
            {
                errore = true;
                testoErrore += "Nome Medico Non Specificato!\n";
            }

            // The same either-or rule as for cancellation: a tax code or a PIN code is enough.
            if (string.IsNullOrEmpty(data.Medico.CodiceFiscale) && string.IsNullOrEmpty(data.Medico.PinCode))
            {
                errore = true;
                testoErrore += "PinCode Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Medico.CodiceRegione))
            {
                errore = true;
                testoErrore += "Codice Regione Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Medico.CodiceAsl))
            {
                errore = true;
                testoErrore += "Codice ASL Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.Cognome))
            {
                errore = true;
                testoErrore += "Cognome Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.Nome))
            {
                errore = true;
                testoErrore += "Nome Lavoratore Non Specificato!\n";
            }

            // DateTime.MinValue is the default of an unassigned DateTime, so it is used here to
            // mean "not filled in".
            if (data.Lavoratore.DataNascita == DateTime.MinValue)
            {
                errore = true;
                testoErrore += "Data Nascita Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.ComuneNascita))
            {
                errore = true;
                testoErrore += "Comune Nascita Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Receipt.IdCertificato))
            {
                errore = true;
                testoErrore += "ID Certificato Non Specificato!\n";
            }

            // The new end date is the only clinical value a correction sends, as
            // RettificaCertificatoMalattia shows, so it must be set.
            if (data.DataFine == DateTime.MinValue)
            {
                errore = true;
                testoErrore += "Data Fine certificato Non Specificato!\n";
            }

            if (errore) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, testoErrore);
        }

        /// <summary>
        /// Runs first in every validated operation. The certificate whose public key encrypts
        /// sensitive fields and the service URL are always required.
        /// </summary>
        static public void CheckParametriInvio(X509Certificate2 sSLCertificate, string url, string username, string password)
        {
            if (sSLCertificate == null) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,"Certificato Crypt non specificato!");
            if (string.IsNullOrEmpty(url)) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Url Servizio non specificato!");
            // A password of "cns_mode", compared case-insensitively so "CNS_MODE" also matches,
            // skips the username and password checks. In that case the caller is expected to
            // authenticate through the client certificate passed to ImpostaClient.
            if (password.ToLower() != "cns_mode")
            {
                if (string.IsNullOrEmpty(username)) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Credenziali SOGEI non inserite!");
                if (string.IsNullOrEmpty(password)) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, "Credenziali SOGEI non inserite!");
            }
        }

        

        /// <summary>
        /// Maps a transport-level failure, one that is not a SOAP fault, to an
        /// IllnessCertificateException. It never returns: every path throws. The two branches
        /// differ only in which message set (NORLEBEX or default) supplies the text.
        /// </summary>
        static public void ExceptionMessageAmbiente(Exception ee)
        {
            if (calledFromNORLEBEX) 
            {
                // Checked first and case-insensitively, so a message containing "Unauthorized" is
                // reported as a policy rejection even if the inner exception also carries a status
                // code.
                if (ee.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                }
                if (ee.InnerException != null)
                {
                    // The status code is found by looking for "(401)" or "(408)" inside the inner
                    // message text. The index must be greater than zero, so the marker has to
                    // follow other text, as in "error: (401) Unauthorized".
                    if (ee.InnerException.Message.IndexOf("(401)")>0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessageNORLEBEX.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ee.InnerException.Message.IndexOf("(408)") > 0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_TIMEOUT);
                    }
                }
                // The fallback for anything unrecognised, including a null inner exception, is
                // ServerUnreachable with the MSG_SERV_NON_RAGG_CRT_ACCODATO text.
                throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_CRT_ACCODATO);
            }
            else
            {
                if (ee.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                if (ee.InnerException != null)
                {
                    if (ee.InnerException.Message.IndexOf("(401)")>0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ee.InnerException.Message.IndexOf("(408)")>0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG_TIMEOUT);
                    }
                }
                throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG_CRT_ACCODATO);
            }
        }

        /// <summary>
        /// Validates a new certificate before sending. It reads Medico, Lavoratore and Residenza
        /// directly, so all three must be non-null. Unlike the other checks it does not look at the
        /// doctor's PIN or tax code.
        /// </summary>
        static public void CheckData(IllnessCertificateData data)
        {
            bool errore = false;
            String testoErrore = "";

            if (string.IsNullOrEmpty(data.Medico.Cognome))
            {
                errore = true;
                testoErrore += "Cognome/Nome Medico Vuoto!\n";
            }

            if (string.IsNullOrEmpty(data.Medico.CodiceRegione))
            {
                errore = true;
                testoErrore += "Codice Regione Medico Vuoto!\n";
            }

            if (string.IsNullOrEmpty(data.Medico.CodiceAsl))
            {
                errore = true;
                testoErrore += "ASL Medico Vuoto!\n";
            }

            // The earliest allowed release date is midnight at the start of yesterday. If today is
            // day N, a release on day N-1 at any hour passes and one on day N-2 fails.
            DateTime dataMinima = DateTime.Today.AddDays(-1);

            if (data.DataRilascio < dataMinima)
            {
                errore = true;
                testoErrore += "Data Rilascio non può essere inferiore a ieri!\n";
            }

            // The range check runs only when nothing has failed yet, so a bad release date or an
            // earlier error hides a reversed start and end.
            if ((!errore) && (data.DataFine < data.DataInizio))
            {
                errore = true;
                testoErrore += "Data Fine Prognosi non può essere precedente alla data di Inizio Malattia!\n";
            }

            // A nosological code alone, free-text notes alone, or both are accepted.
            // ImpostaDatiMalattia sends the code only when present but always sends the notes.
            if (string.IsNullOrEmpty(data.CodiceDiagnosi) && string.IsNullOrEmpty(data.NoteDiagnosi))
            {
                errore = true;
                testoErrore += "Codice Nosologico e/o Diagnosi Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.Cognome))
            {
                errore = true;
                testoErrore += "Cognome Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.Nome))
            {
                errore = true;
                testoErrore += "Nome Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Lavoratore.CodiceFiscale))
            {
                errore = true;
                testoErrore += "Codice Fiscale Lavoratore Non Specificato!\n";
            }
            else
            {
                // The format check runs only on a non-empty value, so an empty tax code yields
                // just the "Non Specificato" message and not both messages.
                if (!Utility.CodiceFiscaleUtils.Check(data.Lavoratore.CodiceFiscale))
                {
                    errore = true;
                    testoErrore += "Codice Fiscale Lavoratore Non Valido!\n";
                }
            }

            if (string.IsNullOrEmpty(data.Lavoratore.ComuneNascita))
            {
                errore = true;
                testoErrore += "Luogo Nascita Lavoratore Non Specificato!\n";
            }

            // The street is required even though the civic number is not. ImpostaResidenza later
            // splits a number out of the street, or sends "SNC" when none is found.
            if (string.IsNullOrEmpty(data.Residenza.Via))
            {
                errore = true;
                testoErrore += "Indirizzo Domicilio Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Residenza.Comune))
            {
                errore = true;
                testoErrore += "Comune Domicilio Lavoratore Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(data.Residenza.Cap))
            {
                errore = true;
                testoErrore += "CAP Domicilio Lavoratore Non Specificato!\n";
            }

            if (errore) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, testoErrore);
        }

        /// <summary>
        /// Entry point that dispatches on TipoInvio to send, correct or cancel. It returns nothing:
        /// the outcome is left in the caller's Data object and in _idCertificato.
        /// </summary>
        public void SendMgr(IllnessCertificateData Data,
                            TipoInvio TI,
                            bool SoloCopiaLavoratore,
                            string Username,
                            string Password,
                            string Pincode,
                            bool ProxyEnabled,
                            string ProxyServer,
                            string ProxyUsername,
                            string ProxyPassword,
                            string url,
                            X509Certificate2 sslCertificate,

                            bool DebudMode,
                            string debugDir,
                            X509Certificate2 authCert)
        {
            string pDebugDir = debugDir;

            String pUsername = Username;
            String pPassword = Password;
            // Writes the PIN into the caller's doctor object before validation, so the checks and
            // ImpostaMedico see this value rather than any PIN already on Data.
            Data.Medico.PinCode = Pincode;
            String pProxyServer = "";
            String pProxyUsername = "";
            String pProxyPassword = "";

            // With the proxy disabled, the server and its credentials stay empty strings.
            // ImpostaClient then clears the process-wide default proxy instead of installing one.
            if (ProxyEnabled)
            {
                pProxyServer = ProxyServer;
                pProxyUsername = ProxyUsername;
                pProxyPassword = ProxyPassword;
            }

            // With no URL, no operation runs and no exception is raised; _idCertificato is simply
            // read from the receipt Data already carries. A TipoInvio outside the three cases
            // behaves the same way.
            if (!string.IsNullOrEmpty(url))
            {
                switch (TI)
                {
                    case TipoInvio.Nuovo:
                        {

                            Data = InvioCertificatoMalattia(sslCertificate,
                                                                    DebudMode,
                                                                    pDebugDir,
                                                                    pUsername,
                                                                    pPassword,
                                                                    pProxyServer,
                                                                    pProxyUsername,
                                                                    pProxyPassword,
                                                                    url,
                                                                    Data,
                                                                    authCert);
                            break;
                        }

                    case TipoInvio.Rettifica:
                        {

                            Data = RettificaCertificatoMalattia(sslCertificate,
                                                                    DebudMode,
                                                                    pDebugDir,
                                                                    pUsername,
                                                                    pPassword,
                                                                    pProxyServer,
                                                                    pProxyUsername,
                                                                    pProxyPassword,
                                                                    url,
                                                                    Data,
                                                                    authCert);

                            break;
                        }
                    case TipoInvio.Annulla:
                        {

                            Data = AnnullaCertificatoMalattia(sslCertificate,
                                                                    DebudMode,
                                                                    pDebugDir,
                                                                    pUsername,
                                                                    pPassword,
                                                                    pProxyServer,
                                                                    pProxyUsername,
                                                                    pProxyPassword,
                                                                    url,
                                                                    Data,
                                                                    authCert);
                            break;
                        }
                }
            }

            // Data must carry a Receipt at this point. After a send, InvioCertificatoMalattia has
            // just created it; after a cancel it is the receipt passed in.
            _idCertificato = Data.Receipt.IdCertificato;

        }

        [Obsolete("Non usare. Verrà rimosso in future versioni.")]
        public string IdCertificato
        {
            get
            {
                return _idCertificato;
            }
        }

        /// <summary>
        /// Filled only by SendMgr. It reflects the last dispatch on this instance.
        /// </summary>
        private string _idCertificato;

        /// <summary>
        /// Maps a SOAP fault or other service exception to an IllnessCertificateException by
        /// matching known phrases. Like ExceptionMessageAmbiente, it throws on every path. In
        /// NORLEBEX mode it reads the fault's Detail text; otherwise it reads only the exception
        /// message.
        /// </summary>
        static public void ExceptionMessage(Exception ex)
        {
            if (calledFromNORLEBEX) 
            {
                // The test is for the exact type, so a subclass of SoapException falls through to
                // the generic branch and is reported with its plain message.
                if (ex.GetType() == typeof(SoapException))
                {
                    // The phrases are tried in order against the lower-cased detail text, and the
                    // first match wins. "rejected by policy" is tested before "unauthorized", even
                    // though both map to the same error type.
                    if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("rejected by policy"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("password scaduta"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.PasswordExpired, IllnessCertificateMessageNORLEBEX.MSG_SERV_PASSW_EXPIRED);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("utente scaduto"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.UserDisabled, IllnessCertificateMessageNORLEBEX.MSG_SERV_USER_DISABLED);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("credenziali invalide"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessageNORLEBEX.MSG_SERV_CRED_NOT_VALID);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("utente non valido"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessageNORLEBEX.MSG_SERV_USER_INVALID);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("unauthorized"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("internal error"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                    }
                    else if ((((SoapException)ex).Detail.InnerText.ToLower()).Contains("<descrizione"))
                    {
                        string strError2 = ((SoapException)ex).Detail.InnerText;
                        // Extracts the text between the first "<descrizione" and the next
                        // "</descrizione", case-insensitively. The start offset adds the length of
                        // "<descrizione>", which assumes the tag has no attributes. For
                        // "x<descrizione>Bad code</descrizione>y" the thrown message is "Bad
                        // code".
                        int j = strError2.ToLower().IndexOf("<descrizione") + "<descrizione>".Length;
                        strError2 = strError2.Substring(j);
                        int k = strError2.ToLower().IndexOf("</descrizione");
                        strError2 = strError2.Substring(0, k);
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, strError2);
                    }
                    else throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, ((SoapException)ex).Detail.InnerText);
                }
                else throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, ex.Message);
            }
            else
            {
                if (ex.Message.ToLower().Contains("rejected by policy"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                else if (ex.Message.ToLower().Contains("password scaduta"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.PasswordExpired, IllnessCertificateMessage.MSG_SERV_PASSW_EXPIRED);
                }
                else if (ex.Message.ToLower().Contains("utente scaduto"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.UserDisabled, IllnessCertificateMessage.MSG_SERV_USER_DISABLED);
                }
                else if (ex.Message.ToLower().Contains("credenziali invalide"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessage.MSG_SERV_CRED_NOT_VALID);
                }
                else if (ex.Message.ToLower().Contains("utente non valido"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized, IllnessCertificateMessage.MSG_SERV_USER_INVALID);
                }
                else if (ex.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy, IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                else if (ex.Message.ToLower().Contains("internal error"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                }
                else throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, ex.Message);
            }
        }

        /// <summary>
        /// Validates a certificate search. The doctor must give a PIN code here, unlike cancel and
        /// correction, which also accept a tax code. NORLEBEX callers meet this by a placeholder
        /// PIN set in ListaCertificatiMalattia.
        /// </summary>
        static public void CheckDataListaCertificati(Medico medico, string codiceFiscaleLavoratore)
        {
            if (medico == null) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,"Medico Non Specificato!");

            bool errore = false;
            String testoErrore = "";

            if (string.IsNullOrEmpty(medico.PinCode))
            {
                errore = true;
                testoErrore += "PinCode Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(medico.CodiceRegione))
            {
                errore = true;
                testoErrore += "Codice Regione Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(medico.CodiceAsl))
            {
                errore = true;
                testoErrore += "Codice Asl Medico Non Specificato!\n";
            }

            if (string.IsNullOrEmpty(codiceFiscaleLavoratore))
            {
                errore = true;
                testoErrore += "Codice Fiscale Lavoratore Non Specificato!\n";
            }

            if (errore) throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, testoErrore);
        }

        /// <summary>
        /// Sends a new certificate and, on success, stores a new Receipt with the reception date
        /// and the assigned certificate id on data, then returns the same object. Validation runs
        /// before the network client is built, so bad input fails without any network activity.
        /// </summary>
        public IllnessCertificateData InvioCertificatoMalattia(X509Certificate2 sSLCertificate, bool debug, string debugDir, string username, string password, string proxyServer,
                                                               string proxyUsername, string proxyPassword, string url, IllnessCertificateData data,X509Certificate2 authCert)
        {

            CheckParametriInvio(sSLCertificate, url, username, password);

            CheckData(data);

            // Builds a fresh client per call. It also sets process-wide TLS protocols and the
            // default proxy, so concurrent calls with different proxy settings affect each other.
            CertificatiMediciServiceReference.CertificatiMedici client = ImpostaClient(username, password, url, authCert, proxyServer, proxyUsername, proxyPassword);

            // The request builder writes normalised civic numbers and streets back into data, so
            // the object returned afterwards differs from the one passed in even on failure.
            invioMalattiaRequest request = ImpostaRequestInvio(data, sSLCertificate);

            invioMalattiaResponse response = null;

            try
            {
                response = client.InviaMalattia(request);
            }
            catch (SoapException se)
            {
                // Any SOAP fault leads to PersonalCertStore.Clear() before the fault is mapped and
                // rethrown by ExceptionMessage.
                logger.Error("-------- FaultException:");
                logger.Error(se);
                PersonalCertStore.Clear();
                if (se.Message != null)
                {
                    ExceptionMessage(se);
                }
            }
            catch (Exception ex)
            {
                logger.Error("-------- Exception:");
                logger.Error(ex);
                if (ex.Message != null)
                {
                    // Maps the transport failure to an IllnessCertificateException and throws it.
                    ExceptionMessageAmbiente(ex);

                    if (ex.Message.ToLower().Contains("<faultstring>"))
                    {
                        XmlDocument xExc = new XmlDocument();
                        xExc.LoadXml(ex.Message);

                        XmlNamespaceManager nsmgr = new XmlNamespaceManager(xExc.NameTable);
                        nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

                        if (xExc.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault/faultstring", nsmgr) != null)
                        {
                            throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,xExc.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault/faultstring", nsmgr).InnerXml);
                        }
                    }

                    if (calledFromNORLEBEX)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                    }
                    else
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                    }
                }
            }
            finally
            {
                // The traced request and response XML are read from static TraceExtension
                // properties after the call. This runs whether the call succeeded or threw, so a
                // failed exchange is still logged.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "INPS", "InvioCertificato", ".xml", false);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "INPS", "InvioCertificato", ".xml", false);
                }
            }

            // A business rejection comes back as a normal response carrying an error list rather
            // than as a fault. GetError turns that list into the exception thrown here.
            if (response.ricevutaNonOk != null)
            {
                throw GetError(response.ricevutaNonOk);
            }

            Receipt ricevuta = new Receipt();
            ricevuta.DataRicezione = response.ricevutaOkInvioMalattia.dataRicezione;
            ricevuta.IdCertificato = response.ricevutaOkInvioMalattia.idCertificato;
            data.Receipt = ricevuta;

            return data;
        }


        /// <summary>
        /// Assembles the send request. The doctor's PIN and, except in NORLEBEX mode, the worker's
        /// tax code pass through MilleUtils.EncryptBase64 with the public key of sSLCertificate.
        /// </summary>
        private invioMalattiaRequest ImpostaRequestInvio(IllnessCertificateData data, X509Certificate2 sSLCertificate)
        {
            invioMalattiaRequest request = new invioMalattiaRequest();

            // The cast requires the certificate's public key to be an RSACryptoServiceProvider.
            // Any other key type throws InvalidCastException here, before the request is built.
            RSACryptoServiceProvider provider = (RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            request.lavoratore = new lavoratore();
            request.lavoratore.codiceFiscale = MilleUtils.EncryptBase64(provider, data.Lavoratore.CodiceFiscale);
            // In NORLEBEX mode the encrypted value computed above is overwritten with the plain
            // tax code, so only this flag decides which form is sent.
            if (calledFromNORLEBEX)
            {
                request.lavoratore.codiceFiscale = data.Lavoratore.CodiceFiscale;
            }

            request.malattia = ImpostaDatiMalattia(data);

            request.medico = ImpostaMedico(data.Medico, provider);

            // Availability details are sent only when a Reperibilita object exists and its address
            // has a street. An object with an empty street is left out of the request.
            if ((data.Reperibilita != null) && !(string.IsNullOrEmpty(data.Reperibilita.Indirizzo.Via)))
            {
                request.reperibilita = ImpostaReperibilita(data);
            }

            request.residenza = ImpostaResidenza(data);

            return request;
        }

        /// <summary>
        /// Translates the certificate's enums into the one-letter codes the service expects. An
        /// enum value not handled by a switch leaves that field unset in the request.
        /// </summary>
        private malattia ImpostaDatiMalattia(IllnessCertificateData data)
        {
            malattia datimalattia = new malattia();

            switch (data.Ruolo)
            {
                case Ruolo.SSN:
                    datimalattia.ruoloMedico = "S";
                    break;
                case Ruolo.Privato:
                    datimalattia.ruoloMedico = "P";
                    break;
            }

            // All dates are sent as "yyyy-MM-dd", so the time-of-day part of each DateTime is
            // dropped.
            datimalattia.dataRilascio = data.DataRilascio.ToString("yyyy-MM-dd");
            datimalattia.dataInizio = data.DataInizio.ToString("yyyy-MM-dd");
            datimalattia.dataFine = data.DataFine.ToString("yyyy-MM-dd");

            switch (data.TipoVisita)
            {
                case TipoVisita.Ambulatoriale:
                    datimalattia.visita = "A";
                    break;
                case TipoVisita.Domiciliare:
                    datimalattia.visita = "D";
                    break;
            }

            switch (data.TipoCertificato)
            {
                case TipoCertificato.Inizio:
                    datimalattia.tipoCertificato = "I";
                    break;
                case TipoCertificato.Continuazione:
                    datimalattia.tipoCertificato = "C";
                    break;
                case TipoCertificato.Ricaduta:
                    datimalattia.tipoCertificato = "R";
                    break;
            }

            datimalattia.diagnosi = new diagnosi();
            if (!string.IsNullOrEmpty(data.CodiceDiagnosi))
            {
                datimalattia.diagnosi.codiceDiagnosi = data.CodiceDiagnosi;
            }
            // Notes are assigned even when null or empty. Only the diagnosis code, the worked-day
            // flag and the trauma flag are left out when empty.
            datimalattia.diagnosi.noteDiagnosi = data.NoteDiagnosi;

            if (!string.IsNullOrEmpty(data.GiornataLavorata))
            {
                datimalattia.giornataLavorata = data.GiornataLavorata;
            }

            if (!string.IsNullOrEmpty(data.Trauma))
            {
                datimalattia.trauma = data.Trauma;
            }

            // NonAssegnato and any unlisted value leave agevolazioni unset, so no facilitation is
            // declared.
            switch (data.Agevolazioni)
            {
                case Agevolazioni.CausaDiServizio:
                    datimalattia.agevolazioni = "C";
                    break;
                case Agevolazioni.InvaliditaRiconosciuta:
                    datimalattia.agevolazioni = "I";
                    break;
                case Agevolazioni.TerapiaSalvavita:
                    datimalattia.agevolazioni = "T";
                    break;
                case Agevolazioni.NonAssegnato:
                    break;
            }

            return datimalattia;
        }

        /// <summary>
        /// Builds the availability address, following the same civic-number rules as
        /// ImpostaResidenza. It also writes the normalised civic number and street back into
        /// data.Reperibilita.Indirizzo.
        /// </summary>
        private reperibilita ImpostaReperibilita(IllnessCertificateData data)
        {
            reperibilita dati = new reperibilita();

            if (!string.IsNullOrEmpty(data.Reperibilita.Cognome))
            {
                dati.cognome = data.Reperibilita.Cognome;
            }

            dati.indirizzo = new IllnessCertificate.CertificatiMediciServiceReference.indirizzo();

            // A cadastral code, when present, replaces comune and provincia entirely. They are
            // sent only when no code is given.
            if (!string.IsNullOrEmpty(data.Reperibilita.Indirizzo.CodiceCatastale))
            {
                dati.indirizzo.codiceCatastale = data.Reperibilita.Indirizzo.CodiceCatastale;
            }
            else
            {
                dati.indirizzo.comune = data.Reperibilita.Indirizzo.Comune;
                dati.indirizzo.provincia = data.Reperibilita.Indirizzo.Provincia;
            }

            dati.indirizzo.cap = data.Reperibilita.Indirizzo.Cap;

            // When no civic number was entered, GenericUtils.CivicNumberFromIndirizzo is asked for
            // one. It gets the street by ref, so it can also return a changed street, which is
            // stored back.
            if (string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico))
            {
                String indirizzo = data.Reperibilita.Indirizzo.Via;
                data.Reperibilita.Indirizzo.NCivico = GenericUtils.CivicNumberFromIndirizzo(ref indirizzo);
                data.Reperibilita.Indirizzo.Via = indirizzo;
            }

            // An empty result becomes the placeholder "SNC". Otherwise trailing spaces are
            // trimmed. Because the value is written back, a later call finds NCivico filled and
            // skips the extraction.
            data.Reperibilita.Indirizzo.NCivico = string.IsNullOrEmpty(data.Reperibilita.Indirizzo.NCivico) ? "SNC" : data.Reperibilita.Indirizzo.NCivico.TrimEnd();
            dati.indirizzo.civico = data.Reperibilita.Indirizzo.NCivico;

            dati.indirizzo.via = data.Reperibilita.Indirizzo.Via;

            return dati;
        }

        /// <summary>
        /// Builds the residence address, also writing the normalised civic number and street back
        /// into data.Residenza.
        /// </summary>
        private indirizzo ImpostaResidenza(IllnessCertificateData data)
        {
            indirizzo dati = new indirizzo();

            // Outside NORLEBEX mode, a cadastral code replaces comune and provincia. In NORLEBEX
            // mode the code is never sent on its own.
            if (!string.IsNullOrEmpty(data.Residenza.CodiceCatastale) && !(calledFromNORLEBEX))
            {
                dati.codiceCatastale = data.Residenza.CodiceCatastale;
            }
            else 
            {
                if (calledFromNORLEBEX)
                {
                    // In NORLEBEX mode a municipality name longer than 25 characters is cut to its
                    // first 25 and sent together with the cadastral code. A 30-character name
                    // loses its last five characters, while a 25-character one is sent whole and
                    // without the code.
                    if ((data.Residenza.Comune != null) && (data.Residenza.Comune.Length > 25))
                    {
                        dati.codiceCatastale = data.Residenza.CodiceCatastale;
                        dati.comune = data.Residenza.Comune.Substring(0, 25);
                    }
                    else
                    {
                        dati.comune = data.Residenza.Comune;
                    }
                }
                else
                {
                    dati.comune = data.Residenza.Comune;
                }
                dati.provincia = data.Residenza.Provincia;
            }

            dati.cap = data.Residenza.Cap;

            if (string.IsNullOrEmpty(data.Residenza.NCivico))
            {
                String indirizzo = data.Residenza.Via;
                data.Residenza.NCivico = GenericUtils.CivicNumberFromIndirizzo(ref indirizzo);
                data.Residenza.Via = indirizzo;
            }

            data.Residenza.NCivico = string.IsNullOrEmpty(data.Residenza.NCivico) ? "SNC" : data.Residenza.NCivico.TrimEnd();
            dati.civico = data.Residenza.NCivico;

            dati.via = data.Residenza.Via;

            return dati;
        }

        /// <summary>
        /// Builds the doctor part of every request. It reads the doctor's own region code, not the
        /// static NORLEBEX flag, so the two can disagree when the region passed to the constructor
        /// differs from the doctor's.
        /// </summary>
        private redattore ImpostaMedico(Medico dataMedico, RSACryptoServiceProvider provider)
        {
            redattore ret = new redattore();

            // For region "060" the doctor is identified by tax code only, and the PIN is ignored
            // even if present.
            if (dataMedico.CodiceRegione == "060")
            {
                ret.codiceFiscale = dataMedico.CodiceFiscale;
            }
            else
            {
                // Elsewhere the PIN, when present, is encrypted with the certificate's public key
                // and the tax code is not sent. Without a PIN, the plain tax code is sent instead.
                if (!string.IsNullOrEmpty(dataMedico.PinCode))
                {
                    ret.pincode = MilleUtils.EncryptBase64(provider, dataMedico.PinCode);
                }
                else
                {
                    ret.codiceFiscale = dataMedico.CodiceFiscale;
                }
            }

            // For region "200" a configured ASL code replaces the doctor's ASL whenever the
            // configured value is non-empty.
            if (dataMedico.CodiceRegione == "200")
            {
                string configuredAslCode = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SOGEI_Asl_Medico");
                ret.codiceAsl = string.IsNullOrEmpty(configuredAslCode) ? dataMedico.CodiceAsl : configuredAslCode;
            }
            else
            {
                ret.codiceAsl = dataMedico.CodiceAsl;
            }

            ret.codiceRegione = dataMedico.CodiceRegione;

            return ret;
        }

        /// <summary>
        /// Builds, but does not throw, the exception for a rejected receipt; each caller throws the
        /// result. Entries with an empty error type are skipped. An empty list gives an empty
        /// message with InvalidParameters.
        /// </summary>
        private Exception GetError(errore[] errori)
        {
            String messageError = "";
            IllnessCertificateErrorType tipo = IllnessCertificateErrorType.InvalidParameters;

            foreach (errore er in errori)
            {
                if (!string.IsNullOrEmpty(er.tipoErrore))
                {
                    messageError += "[Errore " + er.tipoErrore + "] " + er.descrizione + "\n";

                    // Codes "997", "998" and "999" switch the type to ServerUnreachable and add a
                    // contact line after that entry. For entries "101" then "998" the message is
                    // "[Errore 101] …\n[Errore 998] …\n" plus the contact text, with type
                    // ServerUnreachable.
                    if ((er.tipoErrore.Equals("997")) || (er.tipoErrore.Equals("998")) || (er.tipoErrore.Equals("999")))
                    {
                        tipo = IllnessCertificateErrorType.ServerUnreachable;
                        if (calledFromNORLEBEX)
                        {
                            messageError += "Contattare il " + IllnessCertificateMessageNORLEBEX.NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + IllnessCertificateMessageNORLEBEX.NORLEBEX_CallCenter_Number + ") per segnalare il problema.";
                        }
                        else
                        {
                            messageError += "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
                        }
                    }
                }
            }

            // The type is InvalidParameters unless one of the listed codes appeared, and once
            // changed it is never reset.
            return new IllnessCertificateException(tipo, messageError);
        }

        /// <summary>
        /// Cancels a previously sent certificate. The request carries the stored certificate id,
        /// the worker's tax code and the doctor. On success it adds the reception date and
        /// cancellation id to the existing receipt and returns the same object.
        /// </summary>
        public IllnessCertificateData AnnullaCertificatoMalattia(X509Certificate2 sSLCertificate, bool debug, string debugDir, string username, string password,string proxyServer,
                                                                 string proxyUsername, string proxyPassword, string url, IllnessCertificateData data,X509Certificate2 authCert)
        {
            CheckParametriInvio(sSLCertificate, url, username, password);
            CheckDataAnnullamento(data);

            CertificatiMediciServiceReference.CertificatiMedici client = ImpostaClient(username, password, url, authCert, proxyServer, proxyUsername, proxyPassword);

            RSACryptoServiceProvider provider = (RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            annullamentoMalattiaRequest request = new annullamentoMalattiaRequest();

            request.idCertificato = data.Receipt.IdCertificato;

            request.lavoratore = new lavoratore();
            // The tax code is read without a null check on Lavoratore, which CheckDataAnnullamento
            // does not require.
            request.lavoratore.codiceFiscale = MilleUtils.EncryptBase64(provider, data.Lavoratore.CodiceFiscale);
            if (calledFromNORLEBEX)
            {
                request.lavoratore.codiceFiscale = data.Lavoratore.CodiceFiscale;
            }

            request.medico = ImpostaMedico(data.Medico, provider);

            annullamentoMalattiaResponse response = null;

            try
            {
                response = client.AnnullaMalattia(request);
            }
            catch (SoapException se)
            {
                logger.Error("-------- FaultException:");
                logger.Error(se);
                PersonalCertStore.Clear();
                if (se.Message != null)
                {
                    ExceptionMessage(se);
                }
            }
            catch (Exception ex)
            {
                logger.Error("-------- Exception:");
                logger.Error(ex);
                if (ex.Message != null)
                {
                    ExceptionMessageAmbiente(ex);
                }
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "INPS", "AnnullaCertificato", ".xml", false);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "INPS", "AnnullaCertificato", ".xml", false);
                }
            }

            if (response.ricevutaNonOk != null)
            {
                throw GetError(response.ricevutaNonOk);
            }

            // The existing receipt is updated in place, so its IdCertificato still names the
            // cancelled certificate. GetCertificateToPrint uses both ids in its cancellation text.
            data.Receipt.DataRicezione = response.ricevutaOkAnnullamentoMalattia.dataRicezione;
            data.Receipt.IdAnnullamento = response.ricevutaOkAnnullamentoMalattia.idAnnullamento;

            return data;
        }

        /// <summary>
        /// Corrects a certificate by sending its id and a new end date. On success it rebuilds data
        /// from the certificate the service returns, so fields the caller set locally are replaced
        /// by the service's values.
        /// </summary>
        public IllnessCertificateData RettificaCertificatoMalattia(X509Certificate2 sSLCertificate, bool debug, string debugDir, string username, string password, string proxyServer,
                                                                   string proxyUsername, string proxyPassword, string url, IllnessCertificateData data, X509Certificate2 authCert)
        {
            CheckParametriInvio(sSLCertificate, url, username, password);
            CheckDataRettifica(data);

            CertificatiMediciServiceReference.CertificatiMedici client = ImpostaClient(username, password, url, authCert, proxyServer, proxyUsername, proxyPassword);

            RSACryptoServiceProvider provider = (RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            rettificaMalattiaRequest request = new rettificaMalattiaRequest();
            request.idCertificato = data.Receipt.IdCertificato;
            // Only the end date is sent as the correction; every other clinical field comes back
            // from the service.
            request.dataFine = data.DataFine.ToString("yyyy-MM-dd");

            request.lavoratore = new lavoratore();
            request.lavoratore.codiceFiscale = MilleUtils.EncryptBase64(provider, data.Lavoratore.CodiceFiscale);
            if (calledFromNORLEBEX)
            {
                request.lavoratore.codiceFiscale = data.Lavoratore.CodiceFiscale;
            }

            request.medico = ImpostaMedico(data.Medico, provider);

            rettificaMalattiaResponse response = null;

            try
            {
                response = client.RettificaMalattia(request);
            }
            catch (SoapException se)
            {
                logger.Error(se);
                PersonalCertStore.Clear();

                if (se.Message != null)
                {
                    ExceptionMessage(se);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                if (ex.Message != null)
                {
                    ExceptionMessageAmbiente(ex);
                }
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "INPS", "RettificaCertificato", ".xml", false);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "INPS", "RettificaCertificato", ".xml", false);
                }
            }

            if (response.ricevutaNonOk != null)
            {
                throw GetError(response.ricevutaNonOk);
            }
            else
            {
                data.CodiceDiagnosi = response.ricevutaOkRettificaMalattia.malattia.diagnosi.codiceDiagnosi;
                data.NoteDiagnosi = response.ricevutaOkRettificaMalattia.malattia.diagnosi.noteDiagnosi;

                data.Receipt.DataRicezione = response.ricevutaOkRettificaMalattia.dataRicezione;
                // The previous id is kept as IdVecchioCertificato before the new id overwrites
                // IdCertificato, and IdAnnullamento is cleared because the new certificate has not
                // been cancelled.
                data.Receipt.IdVecchioCertificato = data.Receipt.IdCertificato;
                data.Receipt.IdCertificato = response.ricevutaOkRettificaMalattia.idCertificato;
                data.Receipt.IdAnnullamento = "";

                // Worker and residence are copied only when the response includes them, and are
                // created when data lacks them.
                if (response.ricevutaOkRettificaMalattia.lavoratore != null)
                {
                    if (data.Lavoratore == null)
                    {
                        data.Lavoratore = new Lavoratore();
                    }
                    data.Lavoratore.CodiceFiscale = response.ricevutaOkRettificaMalattia.lavoratore.codiceFiscale;
                }

                if (response.ricevutaOkRettificaMalattia.residenza != null)
                {
                    if (data.Residenza == null)
                    {
                        data.Residenza = new Indirizzo_IC();
                    }
                    data.Residenza.Via = response.ricevutaOkRettificaMalattia.residenza.via;
                    data.Residenza.NCivico = response.ricevutaOkRettificaMalattia.residenza.civico;
                    data.Residenza.Cap = response.ricevutaOkRettificaMalattia.residenza.cap;
                    data.Residenza.Comune = response.ricevutaOkRettificaMalattia.residenza.comune;
                    data.Residenza.Provincia = response.ricevutaOkRettificaMalattia.residenza.provincia;
                    data.Residenza.CodiceCatastale = response.ricevutaOkRettificaMalattia.residenza.codiceCatastale;
                }

                // The returned date strings are parsed with Convert.ToDateTime, which uses the
                // current culture.
                data.DataRilascio = Convert.ToDateTime(response.ricevutaOkRettificaMalattia.malattia.dataRilascio);
                data.DataInizio = Convert.ToDateTime(response.ricevutaOkRettificaMalattia.malattia.dataInizio);
                data.DataFine = Convert.ToDateTime(response.ricevutaOkRettificaMalattia.malattia.dataFine);
                // A code not listed in these switches leaves the corresponding field unchanged
                // from its value before the call.
                switch (response.ricevutaOkRettificaMalattia.malattia.visita)
                {
                    case "A":
                        data.TipoVisita = TipoVisita.Ambulatoriale;
                        break;
                    case "D":
                        data.TipoVisita = TipoVisita.Domiciliare;
                        break;
                }
                switch (response.ricevutaOkRettificaMalattia.malattia.tipoCertificato)
                {
                    case "I":
                        data.TipoCertificato = TipoCertificato.Inizio;
                        break;
                    case "C":
                        data.TipoCertificato = TipoCertificato.Continuazione;
                        break;
                    case "R":
                        data.TipoCertificato = TipoCertificato.Ricaduta;
                        break;
                }
                switch (response.ricevutaOkRettificaMalattia.malattia.agevolazioni)
                {
                    case "C":
                        data.Agevolazioni = Agevolazioni.CausaDiServizio;
                        break;
                    case "I":
                        data.Agevolazioni = Agevolazioni.InvaliditaRiconosciuta;
                        break;
                    case "T":
                        data.Agevolazioni = Agevolazioni.TerapiaSalvavita;
                        break;
                }
                data.GiornataLavorata = response.ricevutaOkRettificaMalattia.malattia.giornataLavorata;
                data.Trauma = response.ricevutaOkRettificaMalattia.malattia.trauma;
            }

            return data;
        }

        /// <summary>
        /// Searches the certificates for one worker and doctor between two dates. It returns a list
        /// with only dates, types and receipt ids. proxyEnabled, debug and debugDir are not read; a
        /// non-empty proxyServer alone switches the proxy on.
        /// </summary>
        public List<IllnessCertificateData> ListaCertificatiMalattia(X509Certificate2 sSLCertificate, bool debug, string debugDir, string url, string username,
                                                                     string password, bool proxyEnabled, string proxyServer, string proxyUsername,
                                                                     string proxyPassword, Medico medico, string codiceFiscaleLavoratore,
                                                                     DateTime dataDa, DateTime dataA, X509Certificate2 authCert)
        {
            CheckParametriInvio(sSLCertificate, url, username, password);
            // In NORLEBEX mode a placeholder PIN lets CheckDataListaCertificati pass. It is
            // cleared again before ImpostaMedico, so the doctor is sent by tax code. The caller's
            // Medico ends with an empty PinCode.
            if (calledFromNORLEBEX)
            {
                medico.PinCode = "1";
            }
            CheckDataListaCertificati(medico, codiceFiscaleLavoratore);

            CertificatiMediciServiceReference.CertificatiMedici client = ImpostaClient(username, password, url, authCert, proxyServer, proxyUsername, proxyPassword);

            RSACryptoServiceProvider provider = (RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            ricercaMalattiaRequest request = new ricercaMalattiaRequest();
            request.lavoratore = new lavoratore();
            request.lavoratore.codiceFiscale = MilleUtils.EncryptBase64(provider, codiceFiscaleLavoratore);
            if (calledFromNORLEBEX)
            {
                request.lavoratore.codiceFiscale = codiceFiscaleLavoratore;
                medico.PinCode = "";
            }

            request.medico = ImpostaMedico(medico, provider);
            // Only the date part of each bound is sent, in "yyyy-MM-dd" format.
            request.dataInizioRicerca = dataDa.ToString("yyyy-MM-dd");
            request.dataFineRicerca = dataA.ToString("yyyy-MM-dd");

            ricercaMalattiaResponse response = null;

            try
            {
                response = client.RicercaMalattia(request);
            }
            catch (Exception ex)
            {
                // Here a single handler covers every exception type, and ExceptionMessage maps it.
                logger.Error(ex);
                PersonalCertStore.Clear();

                if (ex.Message != null)
                {
                    ExceptionMessage(ex);
                }

                if (calledFromNORLEBEX)
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG);
                }
                else
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG);
                }
            }
            finally
            {
                // Traced XML is logged under the "ListaCertificati" tag whatever the outcome.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "INPS", "ListaCertificati", ".xml", false);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "INPS", "ListaCertificati", ".xml", false);
                }
            }

            // A rejected receipt becomes an exception; otherwise the search results are converted
            // entry by entry.
            if (response.ricevutaNonOk != null)
            {
                throw GetError(response.ricevutaNonOk);
            }
            else
            {
                return TrasformaListaCertificati(response.ricevutaOkRicercaMalattia);
            }
        }

        /// <summary>
        /// Reprints one certificate by its protocol id. It runs no parameter or data checks, so
        /// missing values surface as service errors or null dereferences. proxyEnabled is not read.
        /// </summary>
        public IllnessCertificateData RistampaCertificatoMalattia(X509Certificate2 sSLCertificate, string url, string username, string password,
                                                                  bool proxyEnabled, string proxyServer, string proxyUsername, string proxyPassword,
                                                                  Medico medico, string codiceFiscaleLavoratore, string protocollo,X509Certificate2 authCert)
        {
            CertificatiMediciServiceReference.CertificatiMedici client = ImpostaClient(username, password, url, authCert, proxyServer, proxyUsername, proxyPassword);

            RSACryptoServiceProvider provider = (RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            ristampaMalattiaRequest request = new ristampaMalattiaRequest();
            request.lavoratore = new lavoratore();
            request.lavoratore.codiceFiscale = MilleUtils.EncryptBase64(provider, codiceFiscaleLavoratore);
            if (calledFromNORLEBEX)
            {
                request.lavoratore.codiceFiscale = codiceFiscaleLavoratore;
            }

            request.medico = ImpostaMedico(medico, provider);
            request.idCertificato = protocollo;

            ristampaMalattiaResponse response = null;

            try
            {
                response = client.RistampaMalattia(request);
            }
            catch (Exception ex)
            {

                // PersonalCertStore.Clear() runs for every failure here. This handler does not
                // write to the instance logger.
                PersonalCertStore.Clear();

                if (ex.Message != null)
                {
                    ExceptionMessage(ex);
                }
                if (calledFromNORLEBEX)
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG);
                }
                else
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, IllnessCertificateMessage.MSG_SERV_NON_RAGG);
                }
            }
            finally
            {
                // Unlike the other operations, the traffic is written through LogCallToINPS,
                // tagged with the doctor's tax code and region.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LogCallToINPS("RistampaMalattia", true, medico.CodiceFiscale, medico.CodiceRegione, TraceExtension.TraceExtension.XmlRequest.InnerXml);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    LogCallToINPS("RistampaMalattia", false, medico.CodiceFiscale, medico.CodiceRegione, TraceExtension.TraceExtension.XmlResponse.InnerXml);
                }
            }

            if (response.ricevutaNonOk != null)
            {
                throw GetError(response.ricevutaNonOk);
            }
            else
            {
                // The protocol and doctor passed in are put back onto the result, since the
                // reprint response does not supply them.
                return TrasformaCertificato(response.ricevutaOkRistampaMalattia, protocollo, medico);
            }
        }

        /// <summary>
        /// Converts search results into IllnessCertificateData items in the order received. Each
        /// item holds only start, end and release dates, certificate type, visit type and a
        /// receipt.
        /// </summary>
        private List<IllnessCertificateData> TrasformaListaCertificati(ricevutaOkRicercaMalattiaDatiCertificato[] ricevutaOk)
        {
            List<IllnessCertificateData> ris = new List<IllnessCertificateData>();

            foreach (ricevutaOkRicercaMalattiaDatiCertificato dati in ricevutaOk)
            {
                IllnessCertificateData IC = new IllnessCertificateData();
                IC.DataFine = Convert.ToDateTime(dati.malattia.dataFine);
                IC.DataInizio = Convert.ToDateTime(dati.malattia.dataInizio);
                IC.DataRilascio = Convert.ToDateTime(dati.malattia.dataRilascio);
                switch (dati.malattia.tipoCertificato)
                {
                    case "I":
                        IC.TipoCertificato = TipoCertificato.Inizio;
                        break;
                    case "C":
                        IC.TipoCertificato = TipoCertificato.Continuazione;
                        break;
                    case "R":
                        IC.TipoCertificato = TipoCertificato.Ricaduta;
                        break;
                }
                switch (dati.malattia.visita)
                {
                    case "A":
                        IC.TipoVisita = TipoVisita.Ambulatoriale;
                        break;
                    case "D":
                        IC.TipoVisita = TipoVisita.Domiciliare;
                        break;
                }

                Receipt rec = new Receipt();
                rec.DataRicezione = dati.dataRicezione;

                // An annulled entry gets its certificate id in both IdCertificato and
                // IdAnnullamento. A non-empty IdAnnullamento therefore marks it as cancelled,
                // though without a separate cancellation protocol.
                if (Convert.ToBoolean(dati.annullato))
                {
                    rec.IdAnnullamento = dati.idCertificato;
                    rec.IdCertificato = dati.idCertificato;
                }
                else
                {
                    rec.IdCertificato = dati.idCertificato;
                }

                IC.Receipt = rec;

                ris.Add(IC);
            }

            return ris;
        }

        /// <summary>
        /// Builds a complete IllnessCertificateData from a reprint response: worker, residence,
        /// availability, clinical fields and a receipt holding only the protocol.
        /// </summary>
        private IllnessCertificateData TrasformaCertificato(ricevutaOkRistampaMalattia datiCertificato, string protocollo, Medico medico)
        {
            IllnessCertificateData ris = new IllnessCertificateData();

            // The caller's Medico instance is shared by reference, not copied.
            ris.Medico = medico;

            ris.Lavoratore = new Lavoratore();
            ris.Lavoratore.CodiceFiscale = datiCertificato.lavoratore.codiceFiscale;
            ris.Lavoratore.Cognome = datiCertificato.lavoratore.cognome;
            ris.Lavoratore.ComuneNascita = datiCertificato.lavoratore.comuneNascita;
            ris.Lavoratore.DataNascita = Convert.ToDateTime(datiCertificato.lavoratore.dataNascita);
            ris.Lavoratore.Nome = datiCertificato.lavoratore.nome;
            ris.Lavoratore.ProvinciaNascita = datiCertificato.lavoratore.provinciaNascita;
            ris.Lavoratore.Sesso = datiCertificato.lavoratore.sesso;

            ris.Residenza = new Indirizzo_IC();
            ris.Residenza.Cap = datiCertificato.residenza.cap;
            ris.Residenza.CodiceCatastale = datiCertificato.residenza.codiceCatastale;
            ris.Residenza.Comune = datiCertificato.residenza.comune;
            ris.Residenza.NCivico = datiCertificato.residenza.civico;
            ris.Residenza.Provincia = datiCertificato.residenza.provincia;
            ris.Residenza.Via = datiCertificato.residenza.via;

            ris.Reperibilita = new Reperibilita();
            // Reperibilita stays empty when the certificate carries none.
            ris.Reperibilita.Cognome = datiCertificato.reperibilita != null ? datiCertificato.reperibilita.cognome : null;
            // The address is built only when both the availability block and its address are
            // present. Otherwise Indirizzo is left as the Reperibilita constructor sets it.
            if (datiCertificato.reperibilita != null && datiCertificato.reperibilita.indirizzo != null)
            {
                ris.Reperibilita.Indirizzo = new Indirizzo_IC();
                ris.Reperibilita.Indirizzo.Cap = datiCertificato.reperibilita.indirizzo.cap;
                ris.Reperibilita.Indirizzo.CodiceCatastale = datiCertificato.reperibilita.indirizzo.codiceCatastale;
                ris.Reperibilita.Indirizzo.Comune = datiCertificato.reperibilita.indirizzo.comune;
                ris.Reperibilita.Indirizzo.NCivico = datiCertificato.reperibilita.indirizzo.civico;
                ris.Reperibilita.Indirizzo.Provincia = datiCertificato.reperibilita.indirizzo.provincia;
                ris.Reperibilita.Indirizzo.Via = datiCertificato.reperibilita.indirizzo.via;
            }

            // Codes not listed leave the field at the default a new IllnessCertificateData gives
            // it.
            switch (datiCertificato.malattia.agevolazioni)
            {
                case "C":
                    ris.Agevolazioni = Agevolazioni.CausaDiServizio;
                    break;
                case "I":
                    ris.Agevolazioni = Agevolazioni.InvaliditaRiconosciuta;
                    break;
                case "T":
                    ris.Agevolazioni = Agevolazioni.TerapiaSalvavita;
                    break;
            }

            ris.DataFine = Convert.ToDateTime(datiCertificato.malattia.dataFine);
            ris.DataInizio = Convert.ToDateTime(datiCertificato.malattia.dataInizio);
            ris.DataRilascio = Convert.ToDateTime(datiCertificato.malattia.dataRilascio);

            ris.CodiceDiagnosi = datiCertificato.malattia.diagnosi.codiceDiagnosi;
            ris.NoteDiagnosi = datiCertificato.malattia.diagnosi.noteDiagnosi;

            ris.GiornataLavorata = datiCertificato.malattia.giornataLavorata;
            switch (datiCertificato.malattia.ruoloMedico)
            {
                case "S":
                    ris.Ruolo = Ruolo.SSN;
                    break;
                case "P":
                    ris.Ruolo = Ruolo.Privato;
                    break;
            }
            switch (datiCertificato.malattia.tipoCertificato)
            {
                case "I":
                    ris.TipoCertificato = TipoCertificato.Inizio;
                    break;
                case "C":
                    ris.TipoCertificato = TipoCertificato.Continuazione;
                    break;
                case "R":
                    ris.TipoCertificato = TipoCertificato.Ricaduta;
                    break;
            }
            ris.Trauma = datiCertificato.malattia.trauma;
            switch (datiCertificato.malattia.visita)
            {
                case "A":
                    ris.TipoVisita = TipoVisita.Ambulatoriale;
                    break;
                case "D":
                    ris.TipoVisita = TipoVisita.Domiciliare;
                    break;
            }

            switch (datiCertificato.malattia.tipoCertificato)
            {
                case "I":
                    ris.TipoCertificato = TipoCertificato.Inizio;
                    break;
                case "C":
                    ris.TipoCertificato = TipoCertificato.Continuazione;
                    break;
                case "R":
                    ris.TipoCertificato = TipoCertificato.Ricaduta;
                    break;
            }
            switch (datiCertificato.malattia.visita)
            {
                case "A":
                    ris.TipoVisita = TipoVisita.Ambulatoriale;
                    break;
                case "D":
                    ris.TipoVisita = TipoVisita.Domiciliare;
                    break;
            }

            // Only the protocol is known for a reprint, so reception date and cancellation id stay
            // unset.
            ris.Receipt = new Receipt();
            ris.Receipt.IdCertificato = protocollo;

            return ris;
        }

        /// <summary>
        /// Creates the service client and sets authentication, timeout and proxy.
        /// ServicePointManager.SecurityProtocol and WebRequest.DefaultWebProxy are process-wide, so
        /// these settings reach every HTTP request the application makes afterwards.
        /// </summary>
        private CertificatiMediciServiceReference.CertificatiMedici ImpostaClient(string username, string password, string url, X509Certificate2 authCert, string proxyServer, string proxyUsername, string proxyPassword)
        {

            // Enables TLS 1.0, 1.1 and 1.2 together, replacing whatever set was configured before.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            CertificatiMediciServiceReference.CertificatiMedici client = new CertificatiMediciServiceReference.CertificatiMedici();
            client.Url = url;

            logger.Debug("Certificati inviati al nuovo url: " + url);

            // A smart-card certificate takes precedence. When it is given, username and password
            // are not attached to the client at all.
            if (authCert != null)
            {
                logger.Debug("---- autenticazione tramite smartcard");
                client.ClientCertificates.Add(authCert);
            }
            else
            {
                // Without a client certificate, the same username and password are set both as
                // NetworkCredential and on the client's own Username and Password properties.
                NetworkCredential credential = new NetworkCredential(username, password);
                client.Credentials = credential;
                client.Username = username;
                client.Password = password;
            }

            // The timeout is in milliseconds: 180000 ms is three minutes per call.
            client.Timeout = 180000;

            // The default proxy is cleared first, so a call without a proxy server does not reuse
            // one installed by an earlier call.
            WebRequest.DefaultWebProxy = null;

            if (!string.IsNullOrEmpty(proxyServer))
            {
                // The second argument makes the proxy bypass local addresses.
                WebProxy proxyInstance = new WebProxy(proxyServer, true);

                // Explicit proxy credentials are used only when both username and password are
                // non-empty. Otherwise the current Windows user's credentials are sent to the
                // proxy.
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword))
                {
                    logger.Debug("------------------- proxyUsername : " + proxyUsername);
                    proxyInstance.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                }
                else
                {
                    proxyInstance.UseDefaultCredentials = true;

                    logger.Debug("------------------- credenziali vuote");
                    logger.Debug("------------------- impostazione per uso credenziali default");
                }

                WebRequest.DefaultWebProxy = proxyInstance;
            }

            return client;
        }

        /// <summary>
        /// Returns what IllnessCertificatePrinter.Print produces for a sent or corrected
        /// certificate. For a cancellation no document is printed; the result is a sentence with
        /// both receipt ids.
        /// </summary>
        public static String GetCertificateToPrint(IllnessCertificateData data, TipoInvio tipoinvio, bool soloCopiaLavoratore)
        {
            String pathCertificato = string.Empty;
            if (tipoinvio != TipoInvio.Annulla)
            {
                IllnessCertificatePrinter certiificatore = new IllnessCertificatePrinter();
                pathCertificato = certiificatore.Print(data, soloCopiaLavoratore, true);
            }
            else
            {
                // The date written is the day this method runs, formatted "yyyy-MM-dd", not the
                // reception date stored in the receipt.
                pathCertificato = "Il Certificato " + data.Receipt.IdCertificato + " è stato annullato in data " + DateTime.Today.ToString("yyyy-MM-dd") + " con protocollo " + data.Receipt.IdAnnullamento;
            }

            return pathCertificato;
        }

        /// <summary>
        /// Same choice as GetCertificateToPrint, but returns bytes. The cancellation sentence is
        /// encoded as UTF-8.
        /// </summary>
        public static Byte[] GetCertificateToByte(IllnessCertificateData data, TipoInvio tipoinvio, bool soloCopiaLavoratore)
        {
            Byte[] result = null;
            if (tipoinvio != TipoInvio.Annulla)
            {
                IllnessCertificatePrinter certiificatore = new IllnessCertificatePrinter();
                result = certiificatore.PrintToByte(data, soloCopiaLavoratore, true);
            }
            else
            {
                result = Encoding.UTF8.GetBytes("Il Certificato " + data.Receipt.IdCertificato + " è stato annullato in data " + DateTime.Today.ToString("yyyy-MM-dd") + " con protocollo " + data.Receipt.IdAnnullamento);
            }

            return result;
        }
        
        /// <summary>
        /// Writes one request or response body to the "INPS" log repository. The repository is
        /// registered again from logCfg/INPS.log.xml on every call, and a request or response
        /// logger is chosen by isRequest.
        /// </summary>
        private void LogCallToINPS(String inpsService, Boolean isRequest, String cfMedico, String regionCode, String text)
        {
            log4net.ILog externalLogger = null;
            // The service name is stored in log4net's per-thread context, so it stays set on this
            // thread for later log events until overwritten.
            log4net.ThreadContext.Properties["inpsService"] = inpsService;

            string strFilename = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "INPS.log.xml");
            LoggerManager.AddToLogger("INPS", new FileInfo(strFilename));
            if (isRequest)
            {
                externalLogger = log4net.LogManager.GetLogger("INPS", "INPS.RequestLogger");
            }
            else 
            {
                externalLogger = log4net.LogManager.GetLogger("INPS", "INPS.ResponseLogger");
            }
            // The body and service name are inserted by string concatenation into a JSON-shaped
            // text. The doctor's tax code and region travel as separate LoggerObject values.
            LoggerObject obj = new LoggerObject("{\"Value\" : \"" + text + "\", \"FuncName\" : \"" + inpsService + "\"}", cfMedico, regionCode);
            externalLogger.Info(obj);
        }

    }
}
