/*
 * Wraps three remote SOAP operations on recovery certificates: listing, cancellation and
 * insertion. Every public method follows the same path: it reads the endpoint from regional
 * properties, falling back to a fixed URI, and picks the authentication mode from the password. It
 * then checks credentials or the smart card, builds a request whose PIN and patient tax code are
 * RSA-encrypted with a public key from the certificate manager, and calls the web service client
 * with a 15-second timeout. The request and response XML captured by TraceExtension are always
 * logged afterwards. The constructor changes process-wide TLS settings, and certificatoTS is
 * instance state rewritten on each card-mode call.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Security.SmartcardLibrary;

namespace SistemaTS_Guarigione
{
    public class SistemaTS_Guarigione
    {
        /// <summary>
        /// Client certificate read from the smart card; each method reloads it in card mode just
        /// before building the client, and it is attached only in that mode.
        /// </summary>
        private X509Certificate2 certificatoTS;
        /// <summary>
        /// Public, so callers can swap the proxy between calls; each method copies it onto the
        /// client as is, null included.
        /// </summary>
        public WebProxy Proxy;
        private string strusername;
        private string strpsw;
        /// <summary>
        /// Plain-text PIN; requests never carry it directly, only its RSA-encrypted Base64 form in
        /// pinCodeUtente.
        /// </summary>
        private string pin;
        /// <summary>
        /// Passed by ref to CNS.ImpostaCertificatoSogei on every card-mode call, so it holds
        /// whatever text that call last left in it.
        /// </summary>
        private string strMsgErrCNS;

        /// <summary>
        /// The value also works as a mode switch: "certificatoel" in any casing selects smart-card
        /// authentication, and any other value is treated as a real password.
        /// </summary>
        public string Password
        {
            get { return this.strpsw; }
            set { this.strpsw = value; }
        }

        public SistemaTS_Guarigione(string username, string password, string pin, WebProxy proxy)
        {
            // This is an AppDomain-wide setting, not one for this client: from here on every HTTPS
            // request in the process accepts a server certificate only when SslPolicyErrors is
            // None, and each new instance reassigns the same callback.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            // Also process-wide; it enables TLS 1.0, 1.1 and 1.2 for every outgoing connection
            // made after construction.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // These empty defaults are overwritten just below, so the fields end up holding
            // exactly the arguments, null included.
            this.strusername = String.Empty;
            this.strpsw = String.Empty;
            this.strMsgErrCNS = String.Empty;
            this.strusername = username;
            this.Password = password;
            this.pin = pin;
            this.Proxy = proxy;
        }

        /// <summary>
        /// Lists the recovery certificates of the titular doctor between dataDa and dataA; the
        /// dates are forwarded as strings with no parsing or validation here.
        /// </summary>
        public wsElencoCG.ElencoCertificatiGuarigioneRicevuta ElencoCertificatiDiGuarigione(string codiceFiscaleMedicoRichiedente,
                                                                                            string codiceFiscaleMedicoTitolare,
                                                                                            string dataDa,
                                                                                            string dataA)
        {
            // The endpoint comes from the regional key UriServiziSoleRV; a missing or empty value
            // falls back to the fixed URI below.
            string Uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("RESOURCE_SECTION", "UriServiziSoleRV", "");

            if (String.IsNullOrEmpty(Uri))
                Uri = "https://uri-rv-svil.example/SistemaTSWeb/ElencoCertificatiGuarigione";

            // ToLower makes "CertificatoEL" and "certificatoel" equivalent; a null Password makes
            // this call throw NullReferenceException before any request is built.
            if (Password.ToLower() == "certificatoel")
            {
                SmartcardManager sc = SmartcardManager.GetManager();
                // The reader is checked before the card, so when no reader is attached the reader
                // message is the one reported.
                if (CNS.LettoreSmartCardAssente(sc))
                {
                    throw new Exception("Lettore Smart Card assente!");
                }
                if (CNS.SmartCardAssente(sc))
                {
                    throw new Exception("Smart Card assente!");
                }
                // Loads from the card the certificate for the requesting doctor's tax code into
                // the shared field, which the client attaches inside the try block.
                certificatoTS = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref strMsgErrCNS);
            }
            else if (Password.ToLower() != "certificatoel")
            {
                if (String.IsNullOrEmpty(strusername) || String.IsNullOrEmpty(Password))
                {
                    throw new Exception("Credenziali Servizio StSPSoleRVAlberato non Valorizzate !!!");
                }

                // Unlike the mode test, this comparison is case-sensitive: only the exact text
                // "SSCPassword" is rejected.
                if (Password.Equals("SSCPassword"))
                {
                    throw new Exception("username e/o password non sono state inserite." + Environment.NewLine + "ATTENZIONE");
                }
            }
            // The checks above throw before this block, so their exceptions skip the error logging
            // and the request/response dump below.
            try
            {
                wsElencoCG.ElencoCertificatiGuarigioneRichiesta Wcert =
                new wsElencoCG.ElencoCertificatiGuarigioneRichiesta();

                // If the certificate's key isn't an RSACryptoServiceProvider, the cast throws
                // InvalidCastException, which the catch block logs and rethrows.
                RSACryptoServiceProvider PublicKeyRSA = (RSACryptoServiceProvider)ManagerProxy
                                                                                  .getInstance()
                                                                                  .CertManager
                                                                                  .getResourceForNation("ITALY")
                                                                                  .PublicKey
                                                                                  .Key;

                Wcert.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Wcert.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                // The PIN is encrypted with that public key and Base64-encoded before it leaves
                // the process.
                Wcert.pinCodeUtente = MilleUtils.EncryptBase64(PublicKeyRSA, pin);
                Wcert.dataDa = dataDa;
                Wcert.dataA = dataA;

                // In card mode the username is empty and authentication rests on the client
                // certificate added below; the password argument is passed in both modes,
                // including the literal "certificatoel".
                wsElencoCG.elencoCertificatiGuarigione proxyCert = new wsElencoCG.elencoCertificatiGuarigione((Password.ToLower() != "certificatoel" ? strusername : ""), Password);
                proxyCert.Proxy = Proxy;
                proxyCert.Url = Uri;
                // Credentials go with the first request instead of waiting for an authentication
                // challenge.
                proxyCert.PreAuthenticate = true;
                if (Password.ToLower() == "certificatoel")
                {
                    // aggiunta certificato
                    proxyCert.ClientCertificates.Add(certificatoTS);
                }
                // The timeout is in milliseconds; a call that runs past 15000 ms throws
                // WebException, which the catch block handles.
                proxyCert.Timeout = 15000; //15 sec

                wsElencoCG.ElencoCertificatiGuarigioneRicevuta response = null;
                response = proxyCert.CallelencoCertificatiGuarigione(Wcert);
                // Returns the receipt unchanged, or null when the client returned none, so callers
                // must handle null.
                if (response != null)
                    return response;

                return null;

            }
            catch (Exception ex)
            {
                // The inner message is logged first when present, then the outer one, so both
                // layers of a wrapped error reach the debug log.
                if (ex.InnerException != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.InnerException.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                // After the shared error handler has the exception, throw; rethrows it with its
                // original stack trace, so the caller still sees the failure.
                MelsarixErrorMessage.ManageExceptionMessage(ex);
                throw;
            }
            finally
            {
                // Runs after success and failure alike; XmlRequest and XmlResponse are static, so
                // they hold whatever exchange TraceExtension captured last, not necessarily one
                // tied to this instance.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "InnerXml richiesta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);

                // Only the response is null-checked; it is logged only when one was captured.
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "InnerXml risposta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                }
            }
        }

        /// <summary>
        /// Cancels an issued recovery certificate identified by its transaction protocol, following
        /// the same mode selection, credential checks and logging as the listing call.
        /// </summary>
        public wsAnnulla.CancellazioneCertificatoGuarigioneRicevuta AnnullaCertificatoDiGuarigione(string codiceFiscaleMedicoRichiedente,
                                                                                                    string codiceFiscaleMedicoTitolare,
                                                                                                    string codiceFiscaleAssistito,
                                                                                                    string protocollo)
        {
            // Uses its own key, UriAnnullamentoCG, with a separate fallback endpoint.
            string Uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("RESOURCE_SECTION", "UriAnnullamentoCG", "");

            if (String.IsNullOrEmpty(Uri))
                Uri = "https://uri-rv-svil.example/SistemaTSWeb/CancellazioneCertificatoGuarigione";

            // Identical card and credential handling to the listing method; the card certificate
            // is looked up by the requesting doctor's tax code.
            if (Password.ToLower() == "certificatoel")
            {
                SmartcardManager sc = SmartcardManager.GetManager();
                if (CNS.LettoreSmartCardAssente(sc))
                {
                    throw new Exception("Lettore Smart Card assente!");
                }
                if (CNS.SmartCardAssente(sc))
                {
                    throw new Exception("Smart Card assente!");
                }
                certificatoTS = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref strMsgErrCNS);
            }
            else if (Password.ToLower() != "certificatoel")
            {
                if (String.IsNullOrEmpty(strusername) || String.IsNullOrEmpty(Password))
                {
                    throw new Exception("Credenziali Servizio StSPSoleRVAlberato non Valorizzate !!!");
                }

                if (Password.Equals("SSCPassword"))
                {
                    throw new Exception("username e/o password non sono state inserite." + Environment.NewLine + "ATTENZIONE");
                }
            }
            try
            {
                wsAnnulla.CancellazioneCertificatoGuarigioneRichiesta Wcert =
                new wsAnnulla.CancellazioneCertificatoGuarigioneRichiesta();

                RSACryptoServiceProvider PublicKeyRSA = (RSACryptoServiceProvider)ManagerProxy
                                                                                  .getInstance()
                                                                                  .CertManager
                                                                                  .getResourceForNation("ITALY")
                                                                                  .PublicKey
                                                                                  .Key;

                Wcert.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Wcert.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                // This method encrypts with EncryptBase64Inline, defined below, rather than
                // MilleUtils.EncryptBase64.
                Wcert.pinCodeUtente = EncryptBase64Inline(PublicKeyRSA, pin);
                // The protocol travels in clear; only the PIN and the patient tax code are
                // encrypted.
                Wcert.protocolloTransazione = protocollo;
                Wcert.cfAssistito = EncryptBase64Inline(PublicKeyRSA, codiceFiscaleAssistito);

                // Same username and certificate scheme as the listing call: an empty username in
                // card mode.
                wsAnnulla.cancellazioneCertificatoGuarigione proxyCert = new wsAnnulla.cancellazioneCertificatoGuarigione((Password.ToLower() != "certificatoel" ? strusername : ""), Password);
                proxyCert.Proxy = Proxy;
                proxyCert.Url = Uri;
                proxyCert.PreAuthenticate = true;
                if (Password.ToLower() == "certificatoel")
                {
                    // aggiunta certificato
                    proxyCert.ClientCertificates.Add(certificatoTS);
                }
                proxyCert.Timeout = 15000; //15 sec

                wsAnnulla.CancellazioneCertificatoGuarigioneRicevuta response = null;
                // Any SOAP or network failure here goes through the catch block, then the finally
                // block still logs the traced XML.
                response = proxyCert.CallcancellazioneCertificatoGuarigione(Wcert);
                if (response != null)
                    return response;

                return null;

            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.InnerException.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                MelsarixErrorMessage.ManageExceptionMessage(ex);
                throw;
            }
            finally
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "InnerXml richiesta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "InnerXml risposta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                }
            }
        }

        /// <summary>
        /// Encrypts the ASCII bytes of data with the given RSA public key using PKCS#1 v1.5 padding
        /// (fOAEP is false) and returns Base64 with no line breaks; the random padding makes the
        /// output differ on each call for the same input.
        /// </summary>
        public static string EncryptBase64Inline(RSACryptoServiceProvider RSA2, String data)
        {
            // Null or empty input is encrypted as zero bytes, so the result is still a non-empty
            // ciphertext rather than an empty string.
            data = !String.IsNullOrEmpty(data) ? data : string.Empty;

            // ASCII turns non-ASCII characters into '?'; input longer than the key size minus 11
            // bytes (245 bytes for a 2048-bit key) makes Encrypt throw CryptographicException.
            return Convert.ToBase64String(RSA2.Encrypt(ASCIIEncoding.ASCII.GetBytes(data), false), Base64FormattingOptions.None);
        }

        /// <summary>
        /// Issues a new recovery certificate for a patient; phone, email and the back-loading flag
        /// are optional and travel as key/value options.
        /// </summary>
        public wsInserimento.InserimentoCertificatoGuarigioneRicevuta InserimentoCertificatoDiGuarigione(string codiceFiscaleMedicoRichiedente,
                                                                                                           string codiceFiscaleMedicoTitolare,
                                                                                                           string dataDa,
                                                                                                           string dataA,
                                                                                                           string telefono,
                                                                                                           string email,
                                                                                                           string dataPrimoTestPositivo,
                                                                                                           string codiceFiscaleAssistito,
                                                                                                           bool pregresso)
        {
            // The endpoint is read from UriInserimentoCG, with its own fallback.
            string Uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("RESOURCE_SECTION", "UriInserimentoCG", "");

            if (String.IsNullOrEmpty(Uri))
                Uri = "https://uri-rv-svil.example/SistemaTSWeb/InserimentoCertificatoGuarigione";

            if (Password.ToLower() == "certificatoel")
            {
                SmartcardManager sc = SmartcardManager.GetManager();
                if (CNS.LettoreSmartCardAssente(sc))
                {
                    throw new Exception("Lettore Smart Card assente!");
                }
                if (CNS.SmartCardAssente(sc))
                {
                    throw new Exception("Smart Card assente!");
                }
                certificatoTS = CNS.ImpostaCertificatoSogei(codiceFiscaleMedicoRichiedente, ref strMsgErrCNS);
            }
            else if (Password.ToLower() != "certificatoel")
            {
                if (String.IsNullOrEmpty(strusername) || String.IsNullOrEmpty(Password))
                {
                    throw new Exception("Credenziali Servizio StSPSoleRVAlberato non Valorizzate !!!");
                }

                if (Password.Equals("SSCPassword"))
                {
                    throw new Exception("username e/o password non sono state inserite." + Environment.NewLine + "ATTENZIONE");
                }
            }
            try
            {
                wsInserimento.InserimentoCertificatoGuarigioneRichiesta Wcert =
                new wsInserimento.InserimentoCertificatoGuarigioneRichiesta();

                RSACryptoServiceProvider PublicKeyRSA = (RSACryptoServiceProvider)ManagerProxy
                                                                                  .getInstance()
                                                                                  .CertManager
                                                                                  .getResourceForNation("ITALY")
                                                                                  .PublicKey
                                                                                  .Key;

                Wcert.cfMedicoTitolare = codiceFiscaleMedicoTitolare;
                Wcert.idUtenteRichiedente = codiceFiscaleMedicoRichiedente;
                // Here both the PIN and, below, the patient tax code go through
                // MilleUtils.EncryptBase64 with the same public key.
                Wcert.pinCodeUtente = MilleUtils.EncryptBase64(PublicKeyRSA, pin);
                Wcert.dataInizioValidita = dataDa;
                Wcert.dataFineValidita = dataA;
                // The first positive test date is forwarded as given, with no format check here.
                Wcert.dataOraPrimoTestPositivo = dataPrimoTestPositivo;
                Wcert.cfAssistito = MilleUtils.EncryptBase64(PublicKeyRSA, codiceFiscaleAssistito);
                // Every insertion sends this same fixed disease code; callers can't choose
                // another.
                Wcert.malattia = "swcharlie19132";

                // The options list grows only with the values that were actually supplied, in the
                // order phone, email, back-loading flag.
                System.Collections.Generic.List<wsInserimento.opzioniType> opzionilista = new System.Collections.Generic.List<wsInserimento.opzioniType>();

                // Example: telefono "0612345", empty email and pregresso true give two entries,
                // telefono and caricamentoPregresso.
                if (!string.IsNullOrEmpty(telefono))
                {
                    opzionilista.Add(new wsInserimento.opzioniType() { chiave = "telefono", valore = telefono });
                }

                if (!string.IsNullOrEmpty(email))
                {
                    opzionilista.Add(new wsInserimento.opzioniType() { chiave = "email", valore = email });
                }

                if (pregresso)
                {
                    // The flag is sent only as the string "true"; when pregresso is false, no
                    // caricamentoPregresso entry is added at all.
                    opzionilista.Add(new wsInserimento.opzioniType() { chiave = "caricamentoPregresso", valore = "true" });
                }

                // With no phone, no email and pregresso false, OpzioniRequest is an empty array,
                // not null.
                Wcert.OpzioniRequest = opzionilista.ToArray();

                // Same username and certificate scheme as the other two calls.
                wsInserimento.inserimentoCertificatoGuarigione proxyCert =
                    new wsInserimento.inserimentoCertificatoGuarigione((Password.ToLower() != "certificatoel" ? strusername : ""), Password);
                proxyCert.Proxy = Proxy;
                proxyCert.Url = Uri;
                proxyCert.PreAuthenticate = true;
                if (Password.ToLower() == "certificatoel")
                {
                    // aggiunta certificato
                    proxyCert.ClientCertificates.Add(certificatoTS);
                }
                proxyCert.Timeout = 15000; //15 sec

                wsInserimento.InserimentoCertificatoGuarigioneRicevuta response = null;
                // A null receipt is returned to the caller as null, exactly as in the other two
                // methods.
                response = proxyCert.CallinserimentoCertificatoGuarigione(Wcert);
                if (response != null)
                    return response;

                return null;

            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.InnerException.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "InnerXml Errore", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                MelsarixErrorMessage.ManageExceptionMessage(ex);
                throw;
            }
            finally
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "InnerXml richiesta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "InnerXml risposta", MethodBase.GetCurrentMethod().Name, "SistemaTS_Guarigione", false);
                }
            }
        }
    }
}
