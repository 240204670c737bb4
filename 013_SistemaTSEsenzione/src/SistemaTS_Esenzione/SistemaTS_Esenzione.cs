/*
 * Wraps four calls to a remote exemption-certificate service: listing, cancelling, revoking and
 * inserting certificates, each built the same way. A call first reads its endpoint from regional
 * configuration, falling back to a fixed address. It then checks the login: a Password equal to
 * "cns" in any case selects smartcard mode, in which the card certificate is kept in myCert and
 * attached to the request; otherwise the application username and password must be filled in. Next
 * it encrypts the PIN (and, where sent, the patient's fiscal code) with an RSA public key from the
 * certificate manager, fills the request and sends it with a 15-second timeout. Failures inside
 * the call are logged and rethrown, and the finally block logs the traced request and response
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Security;
using Eu.Teltaza.MilleCommons.Utility;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Security.SmartcardLibrary;
using DAO.Millewin;

namespace SistemaTS_Esenzione
{    
    /// <summary>
    /// Holds the credentials and proxy given at construction and reuses them for every call, so one
    /// instance can make several calls; myCert is replaced each time a smartcard-mode call passes
    /// its login check.
    /// </summary>
    public class SistemaTS_Esenzione
    {
        /// <summary>
        /// Client certificate from the smartcard. It is set only by the smartcard branch of a
        /// call's login check and added to that same call's client certificates, so it always
        /// reflects the latest smartcard-mode call.
        /// </summary>
        private X509Certificate2 myCert = null;
        /// <summary>
        /// Assigned to every generated service client just before the call; whatever value it
        /// holds, null included, is handed over unchanged.
        /// </summary>
        public WebProxy Proxy;

        /// <summary>
        /// Application username, sent to the service only when Password is not "cns"; in smartcard
        /// mode an empty username is used instead.
        /// </summary>
        private string username = string.Empty;
        /// <summary>
        /// Holds either the application password or the marker "cns", which is compared
        /// case-insensitively to select smartcard mode.
        /// </summary>
        private string password = string.Empty;
        /// <summary>
        /// User PIN. It never leaves the process in clear: every call encrypts it with RSA before
        /// storing it in pinCodeUtente.
        /// </summary>
        private string pin = string.Empty;
        /// <summary>
        /// Passed by reference to CNS.ImpostaCertificatoSogei on each smartcard-mode login check,
        /// so that call may update it, and the field keeps its value between calls.
        /// </summary>
        private string thumbText = string.Empty;

        /// <summary>
        /// Read at the start of every call to choose the login mode, so changing it after
        /// construction switches later calls between smartcard and application-user login.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Stores the credentials and proxy as given without checking them; the checks run at the
        /// start of each call.
        /// </summary>
        public SistemaTS_Esenzione(string username,string password,string pin,WebProxy proxy)
        {
            // ServicePointManager settings are process-wide, so creating any instance changes
            // HTTPS certificate validation for the whole application: only server certificates
            // with no SSL policy errors are accepted.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) { return (errors == SslPolicyErrors.None); };
            // Enables TLS 1.0, 1.1 and 1.2 for the whole process. The assignment replaces whatever
            // protocol set was configured before rather than adding to it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            this.username = username;
            this.Password = password;
            this.pin = pin;
            this.Proxy = proxy;
        }

        #region ListaCertificatiEsenzione
        /// <summary>
        /// Effettua la chiamata al web service della SISTEMA TS per la ricerca delle esenzioni
        /// </summary>
        /// <param name="codiceFiscaleMedicoRichiedente">Il codice fiscale del medico che effettua la ricerca</param>
        /// <param name="codiceFiscaleMedicoTitolare">Il codice fiscale del medico titolare dell'esenzione</param>
        /// <param name="dataDa">La data inizio del periodo di ricerca</param>
        /// <param name="dataA">La data fine del periodo di ricerca</param>
        /// <returns>la risposta alla ricerca</returns>
        public wsElencoCG.ElencoCertificatiEsenzioneRicevuta ElencoCertificatiDiEsenzione(string codiceFiscaleMedicoRichiedente, string codiceFiscaleMedicoTitolare, string dataDa, string dataA)
        {
            // The endpoint is read from regional configuration under the listing key; a null or
            // empty result falls back to the fixed address below.
            String call = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SistemaTS_Esenzione", "SistemaTS_Esenzione_ElencoCG", "");
            if (string.IsNullOrEmpty(call))
            {
                call = "https://cert.sanita.finanze.it/TSw/services/ElencoCg";
            }
            #region Controlli sul login
            // The mode test lowercases Password, so "CNS" or "Cns" also select smartcard login.
            if (Password.ToLower() == "cns")
            {
                SmartcardManager Manager = SmartcardManager.GetManager();
                // The reader check runs before the card check, so when both would fail the reader
                // message is the one thrown.
                if (CNS.LettoreSmartCardAssente(Manager))
                    throw new Exception("Lettore Smart Card non trovato o Smart Card non inserita.");
                else if (CNS.SmartCardAssente(Manager))
                    throw new Exception("Non è stato possibile reperire un Certificato.");
                else
                    myCert = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref thumbText);
            }
            else if (Password.ToLower() != "cns")//nessuna kry uso l'utenza applicativa
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(Password))
                    throw new Exception("Deve essere valorizzato il codice Utenza Applicativa e la Password");

                // string.Equals is ordinal and case-sensitive: a password identical to the
                // requesting doctor's fiscal code is refused, while the same text in a different
                // case passes.
                if (Password.Equals(codiceFiscaleMedicoRichiedente))
                    throw new Exception("Il campo Password non può essere uguale al campo Codice Fiscale del Medico Richiedente." + Environment.NewLine + "Inserire la Password fornita da SISTEMA TS.");
            }
            #endregion
            // Exceptions thrown by the login checks above occur before this try, so they skip the
            // catch logging and the error handler, and the finally block does not run for them.
            try
            {
                wsElencoCG.ElencoCertificatiEsenzioneRichiesta Richiesta = new wsElencoCG.ElencoCertificatiEsenzioneRichiesta();
                // The key comes from the public key of the certificate that the manager returns
                // under this name. If that key is not an RSACryptoServiceProvider the cast throws
                // InvalidCastException inside the try, and it is logged and rethrown like a
                // service error.
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("ElenccoCGPubblico").PublicKey.Key;

                Richiesta.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Richiesta.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                // Listing encrypts with MilleUtils.EncryptBase64 rather than the local
                // EncryptBase64Inline; only the encrypted PIN is sent, while the fiscal codes and
                // dates go in clear.
                Richiesta.pinCodeUtente = MilleUtils.EncryptBase64(publicKey, pin);
                Richiesta.dataDa = dataDa;
                Richiesta.dataA = dataA;
                // In smartcard mode the client is built with an empty username and the literal
                // Password value, and the card certificate is attached below.
                wsElencoCG.elencoCertificatiEsenzione serviceElencoCG = new wsElencoCG.elencoCertificatiEsenzione((Password.ToLower() != "cns") ? username : "", Password);
                serviceElencoCG.Proxy = Proxy;
                serviceElencoCG.Url = call;
                serviceElencoCG.PreAuthenticate = true;

                // The certificate is attached only in smartcard mode, which matches the login
                // check that set myCert earlier in this same call.
                if (Password.ToLower() == "cns")
                    serviceElencoCG.ClientCertificates.Add(myCert);
                // Timeout is in milliseconds, so a reply slower than 15 seconds ends the call with
                // an exception, which the catch logs and rethrows.
                serviceElencoCG.Timeout = 15000;
                wsElencoCG.ElencoCertificatiEsenzioneRicevuta presponse = serviceElencoCG.CallelencoCertificatiEsenzione(Richiesta);

                // A null reply is returned unchanged, so callers must handle a null result as well
                // as exceptions.
                if (presponse != null)
                    return presponse;
                else
                    return null;
            }
            catch (Exception e)
            {
                // The inner exception's message is logged before the outer one, so both levels of
                // a wrapped failure appear in the debug log.
                if(e.InnerException!=null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(e.InnerException.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                }

                ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                // Once both messages are logged, the exception is passed to
                // MelsarixErrorMessage.ManageExceptionMessage before it is rethrown.
                MelsarixErrorMessage.ManageExceptionMessage(e);
                // throw; rethrows the same exception object with its original stack trace, so
                // callers still see the failure after it has been logged.
                throw;
            }
            finally
            {
                // The finally block runs after success and after any failure inside the try. It
                // logs the request XML held by the static TraceExtension.XmlRequest, and
                // GetCurrentMethod().Name tags the entry with this method's name.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                // The response XML is logged only when XmlResponse is not null.
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
            }
        }
        #endregion

        #region AnnullaCertificatoEsenzione
        /// <summary>
        /// Effettua la chiamata al web service della SISTEMA TS per annullare una esenzione
        /// </summary>
        /// <param name="codiceFiscaleMedicoRichiedente">Il codice fiscale del medico che effettua la richiesta</param>
        /// <param name="codiceFiscaleMedicoTitolare">Il codice fiscale del medico titolare dell'esenzione</param>
        /// <param name="codiceFiscaleAssistito">il codice fiscale dell'assistito</param>
        /// <param name="protocollo">il protocollo dell'esenzione</param>
        /// <returns>la risposta dell'annullamento</returns>
        public wsAnnulla.CancellazioneCertificatoEsenzioneRicevuta AnnullaCertificatoDiEsenzione(string codiceFiscaleMedicoRichiedente, string codiceFiscaleMedicoTitolare, string codiceFiscaleAssistito, string protocollo)
        {
            // Cancellation reads its own configuration key and has its own fallback endpoint; an
            // empty result falls back in the same way as the other calls.
            String call = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SistemaTS_Esenzione", "SistemaTS_Esenzione_Annulla", "");
            if (string.IsNullOrEmpty(call))
            {
                call = "https://cert.sanita.finanze.it/TSw20/services/Annulla";
            }
            #region Controlli sul login
            // Same login rules as listing: in smartcard mode myCert is replaced with the card
            // certificate for this requesting doctor, otherwise username and password must both be
            // set.
            if (Password.ToLower() == "cns")
            {
                SmartcardManager Manager = SmartcardManager.GetManager();
                if (CNS.LettoreSmartCardAssente(Manager))
                    throw new Exception("Lettore Smart Card non trovato o Smart Card non inserita.");
                else if (CNS.SmartCardAssente(Manager))
                    throw new Exception("Non è stato possibile reperire un Certificato.");
                else
                    myCert = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref thumbText);
            }
            else if (Password.ToLower() != "cns")//nessuna kry uso l'utenza applicativa
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(Password))
                    throw new Exception("Deve essere valorizzato il codice Utenza Applicativa e la Password");

                if (Password.Equals(codiceFiscaleMedicoRichiedente))
                    throw new Exception("Il campo Password non può essere uguale al campo Codice Fiscale del Medico Richiedente." + Environment.NewLine + "Inserire la Password fornita da SISTEMA TS.");
            }
            #endregion
            try
            {
                wsAnnulla.CancellazioneCertificatoEsenzioneRichiesta Richiesta = new wsAnnulla.CancellazioneCertificatoEsenzioneRichiesta();
                // Cancellation and revocation use the key named TruePubblico and the local
                // EncryptBase64Inline, while listing and insertion use ElenccoCGPubblico with
                // MilleUtils.EncryptBase64.
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("TruePubblico").PublicKey.Key;

                Richiesta.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Richiesta.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                Richiesta.pinCodeUtente = EncryptBase64Inline(publicKey, pin);
                Richiesta.protocolloTransazione = protocollo;
                // Here the patient's fiscal code is encrypted like the PIN, while the protocol
                // number is sent in clear.
                Richiesta.cfAssistito = EncryptBase64Inline(publicKey, codiceFiscaleAssistito);
                wsAnnulla.cancellazioneCertificatoEsenzione serviceAnnulla = new wsAnnulla.cancellazioneCertificatoEsenzione((Password.ToLower() != "cns") ? username : "", Password);
                serviceAnnulla.Proxy = Proxy;
                serviceAnnulla.Url = call;
                serviceAnnulla.PreAuthenticate = true;

                // The card certificate is attached only in smartcard mode, so application-user
                // calls carry no client certificate.
                if (Password.ToLower() == "cns")
                    serviceAnnulla.ClientCertificates.Add(myCert);
                serviceAnnulla.Timeout = 15000;
                // This send shares the 15-second timeout and the null-passing return of the other
                // calls.
                wsAnnulla.CancellazioneCertificatoEsenzioneRicevuta presponse = serviceAnnulla.CallcancellazioneCertificatoEsenzione(Richiesta);

                if (presponse != null)
                    return presponse;
                else
                    return null;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(e.InnerException.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                }
                ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                MelsarixErrorMessage.ManageExceptionMessage(e);
                // The original exception is rethrown after logging, so callers receive the service
                // or network failure itself.
                throw;
            }
            finally
            {
                // The request XML is logged here whether the cancellation succeeded or failed.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
            }
        }
        #endregion

        #region RevocaCertificatoEsenzione
        /// <summary>
        /// Effettua la chiamata al web service della SISTEMA TS per revocare una esenzione
        /// </summary>
        /// <param name="codiceFiscaleMedicoRichiedente">Il codice fiscale del medico che effettua la richiesta</param>
        /// <param name="codiceFiscaleMedicoTitolare">Il codice fiscale del medico titolare dell'esenzione</param>
        /// <param name="dataFine">La data di revoca</param>
        /// <param name="email">L'indirizzo mail a cui inviare la conferma di avvenuta revoca</param>
        /// <param name="codiceFiscaleAssistito">il codice fiscale dell'assistito</param>
        /// <param name="protocollo">il protocollo dell'esenzione</param>
        /// <param name="motivo">il motivo della revoca</param>
        /// <returns>la risposta della revoca</returns>
        public wsRevoca.RevocaCertificatoEsenzioneRicevuta RevocaCertificatoDiEsenzione(string codiceFiscaleMedicoRichiedente, string codiceFiscaleMedicoTitolare, string dataFine, string email, string codiceFiscaleAssistito, string protocollo, string motivo)
        {
            // Revocation reads its own configuration key and falls back to the fixed address when
            // the value is empty.
            String call = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SistemaTS_Esenzione", "SistemaTS_Esenzione_Revoca", "");
            if (string.IsNullOrEmpty(call))
            {
                call = "https://cert.sanita.finanze.it/TSw20/services/Revoca";
            }
            #region Controlli sul login
            // Same login rules as the other calls; a smartcard-mode failure throws before any
            // request is built.
            if (Password.ToLower() == "cns")
            {
                SmartcardManager Manager = SmartcardManager.GetManager();
                if (CNS.LettoreSmartCardAssente(Manager))
                    throw new Exception("Lettore Smart Card non trovato o Smart Card non inserita.");
                else if (CNS.SmartCardAssente(Manager))
                    throw new Exception("Non è stato possibile reperire un Certificato.");
                else
                    myCert = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref thumbText);
            }
            else if (Password.ToLower() != "cns")//nessuna kry uso l'utenza applicativa
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(Password))
                    throw new Exception("Deve essere valorizzato il codice Utenza Applicativa e la Password");

                if (Password.Equals(codiceFiscaleMedicoRichiedente))
                    throw new Exception("Il campo Password non può essere uguale al campo Codice Fiscale del Medico Richiedente." + Environment.NewLine + "Inserire la Password fornita da SISTEMA TS.");
            }
            #endregion
            try
            {
                wsRevoca.RevocaCertificatoEsenzioneRichiesta Richiesta = new wsRevoca.RevocaCertificatoEsenzioneRichiesta();
                // Uses the same key name as cancellation, so both calls encrypt with the same
                // public key.
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("TruePubblico").PublicKey.Key;

                Richiesta.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Richiesta.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                Richiesta.pinCodeUtente = EncryptBase64Inline(publicKey, pin);
                Richiesta.protocolloTransazione = protocollo;
                // A null fiscal code becomes an empty string inside EncryptBase64Inline and is
                // still encrypted, so the field is never left empty.
                Richiesta.cfAssistito = EncryptBase64Inline(publicKey,codiceFiscaleAssistito);
                Richiesta.motivazione = motivo;
                Richiesta.dataFineValidita = dataFine;
                // The option list is assigned only when an email is given; without one,
                // OpzioniRequest keeps whatever value the new request object holds.
                List<wsRevoca.opzioniType> Lista = new List<wsRevoca.opzioniType>();
                if(!string.IsNullOrEmpty(email))
                {
                    // INVIA_MAIL carries the address for the confirmation mail and is the only
                    // option revocation can send.
                    Lista.Add(new wsRevoca.opzioniType() { chiave="INVIA_MAIL",valore=email});
                    Richiesta.OpzioniRequest = Lista.ToArray();
                }

                wsRevoca.revocaCertificatoEsenzione serviceRevoca = new wsRevoca.revocaCertificatoEsenzione((Password.ToLower() != "cns") ? username : "", Password);
                serviceRevoca.Proxy = Proxy;
                serviceRevoca.Url = call;
                serviceRevoca.PreAuthenticate = true;

                if (Password.ToLower() == "cns")
                    serviceRevoca.ClientCertificates.Add(myCert);
                serviceRevoca.Timeout = 15000;
                // The revocation reply is returned unchanged, including null.
                wsRevoca.RevocaCertificatoEsenzioneRicevuta presponse = serviceRevoca.CallrevocaCertificatoEsenzione(Richiesta);

                if (presponse != null)
                    return presponse;
                else
                    return null;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(e.InnerException.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                }
                ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                MelsarixErrorMessage.ManageExceptionMessage(e);
                // Rethrown with its stack trace after logging, as in the other calls.
                throw;
            }
            finally
            {
                // Request and response tracing mirrors the other calls, tagged with this method's
                // name.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
            }
        }
        #endregion

        /// <summary>
        /// Encrypts data with RSA using PKCS#1 v1.5 padding (the false argument) and returns it as
        /// one-line Base64. The plaintext must fit the key: with a 2048-bit key at most 245 bytes
        /// are allowed, and every output is 256 bytes, which is 344 Base64 characters.
        /// </summary>
        public static string EncryptBase64Inline(System.Security.Cryptography.RSACryptoServiceProvider RSA2, string data)
        {
            // Replaces null with an empty string so that GetBytes receives text. An empty input
            // still produces a full-size ciphertext.
            data = !string.IsNullOrEmpty(data) ? data : string.Empty;
            // Encoding.ASCII turns each non-ASCII character into '?' before encryption, and
            // Base64FormattingOptions.None keeps the result on a single line.
            return Convert.ToBase64String(RSA2.Encrypt(Encoding.ASCII.GetBytes(data), false), Base64FormattingOptions.None);
        }

        #region InserimentoCertificatoEsenzione
        /// <summary>
        /// Effettua la chiamata al web service della SISTEMA TS per inserire una esenzione
        /// </summary>
        /// <param name="codiceFiscaleMedicoRichiedente">Il codice fiscale del medico che effettua la richiesta</param>
        /// <param name="codiceFiscaleMedicoTitolare">Il codice fiscale del medico titolare dell'esenzione</param>
        /// <param name="dataDa">La data di inizio</param>
        /// <param name="dataA">La data di fine</param>
        /// <param name="telefono">Il telefono per l'invio del codice via SMS</param>
        /// <param name="email">L'indirizzo mail a cui inviare la conferma di avvenuto inserimento</param>
        /// <param name="codiceFiscaleAssistito">il codice fiscale dell'assistito</param>
        /// <param name="pregresso">indica se l'esenzione è pregressa</param>
        /// <param name="causale">la causale dell'esenzione</param>
        /// <returns>la risposta dell'inserimento</returns>
        public wsInserimento.InserimentoCertificatoEsenzioneRicevuta InserimentoCertificatoDiEsenzione(string codiceFiscaleMedicoRichiedente, string codiceFiscaleMedicoTitolare, string dataDa, string dataA, string telefono, string email, string codiceFiscaleAssistito, bool pregresso, string causale)
        {
            // Insertion reads its own configuration key and falls back to its fixed address when
            // the value is empty.
            String call = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("SistemaTS_Esenzione", "SistemaTS_Esenzione_Inserimento", "");
            if (string.IsNullOrEmpty(call))
            {
                call = "https://cert.sanita.finanze.it/TSw20/services/Inserimento";
            }
            #region Controlli sul login
            // Same login rules as the other calls; in smartcard mode the certificate chosen for
            // the requesting doctor is the one sent.
            if (Password.ToLower() == "cns")
            {
                SmartcardManager Manager = SmartcardManager.GetManager();
                if (CNS.LettoreSmartCardAssente(Manager))
                    throw new Exception("Lettore Smart Card non trovato o Smart Card non inserita.");
                else if (CNS.SmartCardAssente(Manager))
                    throw new Exception("Non è stato possibile reperire un Certificato.");
                else
                    myCert = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref thumbText);
            }
            else if (Password.ToLower() != "cns")//nessuna kry uso l'utenza applicativa
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(Password))
                    throw new Exception("Deve essere valorizzato il codice Utenza Applicativa e la Password");

                if (Password.Equals(codiceFiscaleMedicoRichiedente))
                    throw new Exception("Il campo Password non può essere uguale al campo Codice Fiscale del Medico Richiedente." + Environment.NewLine + "Inserire la Password fornita da SISTEMA TS.");
            }
            #endregion
            try
            {
                wsInserimento.InserimentoCertificatoEsenzioneRichiesta Richiesta = new wsInserimento.InserimentoCertificatoEsenzioneRichiesta();
                // Insertion uses the same key name and encryption helper as listing, not the ones
                // used by cancellation and revocation.
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("ElenccoCGPubblico").PublicKey.Key;
                
                Richiesta.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Richiesta.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                Richiesta.pinCodeUtente = MilleUtils.EncryptBase64(publicKey, pin);
                // The patient's fiscal code is encrypted like the PIN, while the dates and causale
                // are sent in clear.
                Richiesta.cfAssistito = MilleUtils.EncryptBase64(publicKey, codiceFiscaleAssistito);
                Richiesta.dataInizioValidita = dataDa;
                Richiesta.dataFineValidita = dataA;
                Richiesta.causale = causale;
                // Options are added in a fixed order: phone, then email, then the past-period
                // flag. For example, with a phone number, no email and pregresso true, the array
                // holds MSG_CELLULARE and then PREGRESSO.
                List<wsInserimento.opzioniType> Lista = new List<wsInserimento.opzioniType>();
                if(!string.IsNullOrEmpty(telefono))
                {
                    Lista.Add(new wsInserimento.opzioniType(){ chiave="MSG_CELLULARE",valore=telefono});
                }
                if (!string.IsNullOrEmpty(email))
                {
                    Lista.Add(new wsInserimento.opzioniType() { chiave = "INVIA_MAIL", valore = email });
                }

                // PREGRESSO is added with value SI only when the flag is true; false adds no entry
                // at all.
                if (pregresso)
                {
                    Lista.Add(new wsInserimento.opzioniType() { chiave = "PREGRESSO", valore = "SI" });
                }
                // Unlike revocation, OpzioniRequest is always assigned here, as an empty array
                // when no option applies.
                Richiesta.OpzioniRequest = Lista.ToArray();

                wsInserimento.inserimentoCertificatoEsenzione serviceInserimento = new wsInserimento.inserimentoCertificatoEsenzione((Password.ToLower() != "cns") ? username : "", Password);
                serviceInserimento.Proxy = Proxy;
                serviceInserimento.Url = call;
                serviceInserimento.PreAuthenticate = true;

                // The client certificate is attached only in smartcard mode, matching the login
                // check above.
                if (Password.ToLower() == "cns")
                    serviceInserimento.ClientCertificates.Add(myCert);
                serviceInserimento.Timeout = 15000;
                // Sent with the shared 15-second timeout; a null reply is passed back to the
                // caller as null.
                wsInserimento.InserimentoCertificatoEsenzioneRicevuta presponse = serviceInserimento.CallinserimentoCertificatoEsenzione(Richiesta);

                if (presponse != null)
                    return presponse;
                else
                    return null;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(e.InnerException.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                }
                ManagerProxy.getInstance().DebugLogManager.LogResponse(e.Message, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                MelsarixErrorMessage.ManageExceptionMessage(e);
                // The exception is rethrown after logging, so the caller still has to handle the
                // failed insertion.
                throw;
            }
            finally
            {
                // The finally block logs the insertion request and any captured response, tagged
                // with this method's name.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "Esenzione", System.Reflection.MethodInfo.GetCurrentMethod().Name, "", false);
            }
        }
        #endregion
    }
}
