using System;
namespace IllnessCertificate
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	public class IllnessCertificate
	{		
		/// <summary>
		/// Id of the certificate handled by the last SendMgr call on this instance. It is assigned
		/// only there and read back through the IdCertificato property, so it stays null until
		/// SendMgr has run.
		/// </summary>
		private string _idCertificato;
        /// <summary>
        /// One log4net logger shared by all instances; Send writes its debug and error traces
        /// through it.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(IllnessCertificate));

        /// <summary>
        /// Validates input for Annulla and throws a single InvalidParameters exception that lists
        /// every problem found. A null Medico throws at once because the later checks dereference
        /// it. The remaining checks accumulate messages, so the caller sees all of them together.
        /// </summary>
        public static void CheckDataAnnullamento(IllnessCertificateData data)
        {
            if (data.Medico == null)
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                    "Medico Non Specificato!");
            }
            Boolean mError = false; string mDescrizione = "";
            // The PIN is required only when there is no fiscal code. A doctor with CodiceFiscale
            // set passes even with an empty PinCode, which matches Annulla sending either the
            // encrypted PIN or the plain fiscal code.
            if (string.IsNullOrEmpty(data.Medico.CodiceFiscale))
                if (string.IsNullOrEmpty(data.Medico.PinCode))
                {
                    mError = true;
                    mDescrizione += "PinCode Medico Non Specificato!\n";
                }
            // The receipt must already carry the id of the certificate to annul, since that id is
            // what Annulla sends.
            if (string.IsNullOrEmpty(data.Receipt.IdCertificato)) { mError = true; mDescrizione += "ID Certificato non specificato!\n"; }
            if (mError)
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, mDescrizione);
            }

        }

		/// <summary>
		/// Validates input for Rettifica. Medico and Lavoratore must be non-null before the field
		/// checks run; after that, each empty field adds one line and a single InvalidParameters
		/// exception is thrown at the end. Example: an empty Medico.Nome and a DataFine left at
		/// DateTime.MinValue give the two lines 'Nome Medico Non Specificato!' and 'Data Fine
		/// certificato Non Specificato!', each ending in a newline.
		/// </summary>
		public static void CheckDataRettifica(IllnessCertificateData data) {
            if (data.Medico == null) 
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, 
                    "Medico Non Specificato!");
            }
            if (data.Lavoratore == null)
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                    "Lavoratore Non Specificato!");
            }
            Boolean mError = false; string mDescrizione = "";
            if (string.IsNullOrEmpty(data.Medico.Cognome)) {mError = true; mDescrizione += "Cognome Medico Non Specificato!\n";}
            if (string.IsNullOrEmpty(data.Medico.Nome)) { mError = true; mDescrizione += "Nome Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(data.Medico.CodiceFiscale))
                if (string.IsNullOrEmpty(data.Medico.PinCode))
                { mError = true; mDescrizione += "PinCode Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(data.Medico.CodiceRegione)) { mError = true; mDescrizione += "Codice Regione Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(data.Medico.CodiceAsl)) { mError = true; mDescrizione += "Codice ASL Medico Non Specificato!\n"; }

            if (string.IsNullOrEmpty(data.Lavoratore.Cognome)) {mError = true; mDescrizione += "Cognome Lavoratore Non Specificato!\n";}
            if (string.IsNullOrEmpty(data.Lavoratore.Nome)) { mError = true; mDescrizione += "Nome Lavoratore Non Specificato!\n"; }
            // DateTime is a value type and cannot be null, so DateTime.MinValue stands for an
            // unset date here.
            if (data.Lavoratore.DataNascita == DateTime.MinValue)  { mError = true; mDescrizione += "Data Nascita Lavoratore Non Specificato!\n"; }
            if (string.IsNullOrEmpty(data.Lavoratore.ComuneNascita)) { mError = true; mDescrizione += "Comune Nascita Lavoratore Non Specificato!\n"; }

            if (string.IsNullOrEmpty(data.Receipt.IdCertificato)) { mError = true; mDescrizione += "ID Certificato Non Specificato!\n"; }
            // DataFine is required because Rettifica sends it as the corrected end date.
            if (data.DataFine == DateTime.MinValue) { mError = true; mDescrizione += "Data Fine certificato Non Specificato!\n"; }
            
            if (mError)
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, mDescrizione);
            }
		}

        /// <summary>
        /// Checks the connection parameters shared by every send. The SSL certificate and the
        /// service URL are always required; username and password are required only outside the
        /// cns_mode case. Example: the password 'CNS_MODE' lowers to 'cns_mode' and skips both
        /// credential checks, even with an empty username, while a null password or 'secret' with
        /// an empty username throws.
        /// </summary>
        public static void CheckParametriInvio(System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
										   string url, string username, string password)
        {
            if (sSLCertificate == null)
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                    "Certificato Crypt non specificato!");
            if (string.IsNullOrEmpty(url))
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                    "Url Servizio non specificato!");
            if (password == null || password.ToLower() != "cns_mode")
            {
                if (string.IsNullOrEmpty(username))
                    throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                        "Credenziali SOGEI non inserite!");
                if (string.IsNullOrEmpty(password))
                    throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                        "Credenziali SOGEI non inserite!");
            }            
        }

        /// <summary>
        /// Sends a correction of an existing certificate and, on success, rewrites data from the
        /// service receipt and returns the same object. Validation runs before any network setup,
        /// so bad input fails without a request. A ricevutaNonOk in the receipt becomes an
        /// exception through the RettificaCertificatoServiceReference overload of GetError.
        /// </summary>
        public IllnessCertificateData Rettifica(System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
                  bool debug,
                  string debugDir,
                  string username,
                  string password,
                  string proxyServer,
                  string proxyUsername,
                  string proxyPassword,                  
                  string url,
                  IllnessCertificateData data,
                  System.Security.Cryptography.X509Certificates.X509Certificate2 authCert)
        {
            CheckParametriInvio(sSLCertificate, url, username, password);
            CheckDataRettifica(data);

            // The cast requires the certificate's public key to be an RSACryptoServiceProvider;
            // any other key type throws InvalidCastException before a request is built.
            System.Security.Cryptography.RSACryptoServiceProvider rsa = 
                    (System.Security.Cryptography.RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;
            string mCodiceFiscaleMedico = "";
            string mPincodeMedico="";
            // The doctor is identified by the encrypted PIN or by the plain fiscal code, never
            // both. A non-empty PinCode wins and leaves mCodiceFiscaleMedico empty, so only one of
            // the two request fields is set below.
            if (!string.IsNullOrEmpty(data.Medico.PinCode))
                mPincodeMedico = Utility.GenericUtils.EncryptBase64(rsa, data.Medico.PinCode);
            else
                mCodiceFiscaleMedico = data.Medico.CodiceFiscale;
            // The worker's fiscal code is always encrypted with the same key before it goes into
            // the request.
            string mCodiceFiscaleLavoratore = Utility.GenericUtils.EncryptBase64(rsa, data.Lavoratore.CodiceFiscale);

  
            // richiesta certificato
            global::IllnessCertificate.RettificaCertificatoServiceReference.RettificaCertificato1 req = new global::IllnessCertificate.RettificaCertificatoServiceReference.RettificaCertificato1();
            if (!string.IsNullOrEmpty(mCodiceFiscaleMedico))
                req.codiceFiscaleMedico = mCodiceFiscaleMedico;
            if (!string.IsNullOrEmpty(mPincodeMedico))
                req.pincodeMedico = mPincodeMedico;
            req.codiceFiscaleLavoratore = mCodiceFiscaleLavoratore;

            req.idCertificato = data.Receipt.IdCertificato;
            req.dataFine = data.DataFine;
            // invia la richiesta di certificato
            global::IllnessCertificate.RettificaCertificatoServiceReference.RettificaCertificato serv = new global::IllnessCertificate.RettificaCertificatoServiceReference.RettificaCertificato();
            // This replaces the validation callback for every later HTTPS request in the process,
            // not just for this proxy; a server certificate is accepted only when SslPolicyErrors
            // is None.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			    ( p1, p2, p3, p4) => {return p4 == System.Net.Security.SslPolicyErrors.None;};

            serv.Url = url;

            // A client certificate and network credentials are alternatives: with authCert the
            // proxy authenticates by certificate, otherwise by username and password.
            if (authCert != null)
            {
                serv.ClientCertificates.Add(authCert);
            }
            else
            {
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(username, password);
                serv.Credentials = credentials;
            }

            // DefaultWebProxy is static, so it is cleared first; otherwise a proxy set by an
            // earlier call would still apply when proxyServer is empty.
            System.Net.WebRequest.DefaultWebProxy = null;
            // When a proxy server is given, the WebProxy is built with bypassOnLocal set to true,
            // so requests to local addresses do not go through it.
            if (!string.IsNullOrEmpty(proxyServer))
            {
                // configura il proxy
                System.Net.WebProxy wp = new System.Net.WebProxy(proxyServer, true);
                // Explicit proxy credentials are used only when both the user and the password are
                // non-empty. If either is empty, the proxy uses the default credentials of the
                // current Windows user.
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword)) {
                    wp.Credentials =
                        new System.Net.NetworkCredential(proxyUsername, proxyPassword);
                }
                else {
                    wp.UseDefaultCredentials=true;
                }
                System.Net.WebRequest.DefaultWebProxy = wp;
            }
            global::IllnessCertificate.RettificaCertificatoServiceReference.RicevutaRettifica mRR = null;

            // When no client certificate is used, the username and password are also set on the
            // proxy's own Username and Password members, in addition to Credentials.
            if (authCert == null)
            {
                serv.Username = username;
                serv.Password = password;
            }
            // The catch order matters. SoapException is handled before the general Exception, so
            // service faults clear the personal certificate store and go to ExceptionMessage,
            // while transport and other failures go to ExceptionMessageAmbiente. Both mappers
            // always throw when called, so a failure with a message leaves the method through
            // their exception.
            try { 
                mRR = serv.rettificaCertificato(req);			
            }
            // TRATTAMENTO ERRORE
            catch (System.Web.Services.Protocols.SoapException fex)
            {
                // The store is cleared before mapping because the mapper throws and nothing after
                // it in this block would run.
                Elvetia.Security.CertificateManager.PersonalCertStore.Clear();
                if (fex.Message != null)
                {
                    ExceptionMessage(fex);
                }
            }
            catch (System.Exception ex)
            {
                if (ex.Message != null)
                {
                    ExceptionMessageAmbiente(ex);
                }
            }
			
			// A receipt reports failure through ricevutaNonOk. When that is set, ricevutaOk is not
			// read and GetError builds the exception from the error list.
			if (mRR.ricevutaNonOk != null)
			{
                throw GetError(mRR.ricevutaNonOk);
			}
            // aggiorno i dati del certificato
            data.CodiceDiagnosi = mRR.ricevutaOk.certificato.codiceDiagnosi;
            data.NoteDiagnosi = mRR.ricevutaOk.certificato.noteDiagnosi;
            data.Receipt.DataRicezione = mRR.ricevutaOk.dataRicezione;
            // The id that was corrected moves to IdVecchioCertificato, the service's new id
            // replaces it, and IdAnnullamento is reset to empty. Example: IdCertificato 'A' with
            // returned id 'B' leaves IdVecchioCertificato 'A' and IdCertificato 'B'.
            data.Receipt.IdVecchioCertificato = data.Receipt.IdCertificato;
            data.Receipt.IdCertificato = mRR.ricevutaOk.idCertificato;
            data.Receipt.IdAnnullamento = "";
            // Worker and residence data are copied only when the receipt contains them, and an
            // absent target object is created first so the assignments never dereference null.
            if (mRR.ricevutaOk.lavoratore != null)
            {
                if (data.Lavoratore == null)
                    data.Lavoratore = new Lavoratore();
                data.Lavoratore.CodiceFiscale = mRR.ricevutaOk.lavoratore.codiceFiscale;
            }
            if (mRR.ricevutaOk.residenzaODomicilioAbituale != null) {
                if (data.Residenza == null)
                    data.Residenza = new Indirizzo();
                data.Residenza.Via = mRR.ricevutaOk.residenzaODomicilioAbituale.via;
                data.Residenza.Cap = mRR.ricevutaOk.residenzaODomicilioAbituale.cap;
                data.Residenza.Comune = mRR.ricevutaOk.residenzaODomicilioAbituale.comune;
                data.Residenza.Provincia = mRR.ricevutaOk.residenzaODomicilioAbituale.provincia;
                data.Residenza.CodiceCatastale = mRR.ricevutaOk.residenzaODomicilioAbituale.codiceCatastale;
            }
            data.DataRilascio = mRR.ricevutaOk.certificato.dataRilascio;
            data.DataInizio = mRR.ricevutaOk.certificato.dataInizio;
            data.DataFine = mRR.ricevutaOk.certificato.dataFine;
            // Only the known enum values are mapped here and in the next switch; any other value
            // leaves TipoVisita or TipoCertificato as it was.
            switch (mRR.ricevutaOk.certificato.visita)
            {
                case global::IllnessCertificate.RettificaCertificatoServiceReference.tipoVisita.A:
                    data.TipoVisita = TipoVisita.Ambulatoriale;
                    break;
                case global::IllnessCertificate.RettificaCertificatoServiceReference.tipoVisita.D:
                    data.TipoVisita = TipoVisita.Domiciliare;
                    break;
            }

            switch (mRR.ricevutaOk.certificato.tipoCertificato)
            {
                case global::IllnessCertificate.RettificaCertificatoServiceReference.tipoCertificato.I:
                    data.TipoCertificato = TipoCertificato.Inizio;
                    break;
                case global::IllnessCertificate.RettificaCertificatoServiceReference.tipoCertificato.C:
                    data.TipoCertificato = TipoCertificato.Continuazione;
                    break;
                case global::IllnessCertificate.RettificaCertificatoServiceReference.tipoCertificato.R:
                    data.TipoCertificato = TipoCertificato.Ricaduta;
                    break;
            }
            data.CodiceDiagnosi = mRR.ricevutaOk.certificato.codiceDiagnosi;
            data.NoteDiagnosi = mRR.ricevutaOk.certificato.noteDiagnosi;
			return data;
        }

        /// <summary>
        /// Maps a non-SOAP failure, for example a transport error, to an
        /// IllnessCertificateException and always throws. The NORLEBEX flag picks the message set; the
        /// error types are the same in both branches.
        /// </summary>
        public static void ExceptionMessageAmbiente(Exception ee)
        {
            if (MedicalCertificate.CalledFromNORLEBEX)
            {
                // The outer message is checked first, so 'unauthorized' in it wins over any status
                // code in the inner exception.
                if (ee.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                } else
                    if (ee.InnerException != null)
                    {
                        // The inner exception's text is searched for HTTP status codes in
                        // parentheses. Example: the inner message 'The remote server returned an
                        // error: (401) Unauthorized.' gives Unauthorized, and '(408)' gives
                        // ServerUnreachable with the timeout text. IndexOf must be greater than 0,
                        // so a code at the very start of the text does not match.
                        if (ee.InnerException.Message.IndexOf("(401)") > 0)
                        {
                             throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                                IllnessCertificateMessageNORLEBEX.MSG_SERV_CRED_NOT_VALID);
                        }
                        else if (ee.InnerException.Message.IndexOf("(408)") > 0)
                        {
                            throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_TIMEOUT);
                        }

                    }
                // Reached when nothing above matched, so for NORLEBEX callers the method never
                // returns normally.
                throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                    IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_CRT_ACCODATO);
            }else
                if (ee.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                else if (ee.InnerException != null)
                {
                    if (ee.InnerException.Message.IndexOf("(401)") > 0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                           IllnessCertificateMessage.MSG_SERV_CRED_NOT_VALID);
                    }
                    else if (ee.InnerException.Message.IndexOf("(408)") > 0)
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                IllnessCertificateMessage.MSG_SERV_NON_RAGG_TIMEOUT);
                    }

                }
            // Fallback for other callers: any failure not matched above is reported as
            // ServerUnreachable with MSG_SERV_NON_RAGG_CRT_ACCODATO.
            throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                IllnessCertificateMessage.MSG_SERV_NON_RAGG_CRT_ACCODATO);
        }

        /// <summary>
        /// Sends an annulment for the certificate in data.Receipt.IdCertificato and, on success,
        /// stores the receipt date and IdAnnullamento in data.Receipt and returns the same object.
        /// Validation, encryption, authentication, proxy setup and fault handling follow the same
        /// steps as Rettifica, against the annulment proxy.
        /// </summary>
        public IllnessCertificateData Annulla(System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
                  bool debug,
                  string debugDir,
                  string username,
                  string password,
                  string proxyServer,
                  string proxyUsername,
                  string proxyPassword,
                  string url,
                  IllnessCertificateData data,
                  System.Security.Cryptography.X509Certificates.X509Certificate2 authCert)
		{
            CheckParametriInvio(sSLCertificate, url, username, password);
			CheckDataAnnullamento(data);
            System.Security.Cryptography.RSACryptoServiceProvider rsa =
                    (System.Security.Cryptography.RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            // richiesta certificato
            global::IllnessCertificate.AnnullamentoCertificatoServiceReference.AnnullamentoCertificato1 req = 
                        new global::IllnessCertificate.AnnullamentoCertificatoServiceReference.AnnullamentoCertificato1();
            string mCodiceFiscaleMedico = "";
            string mPincodeMedico = "";
            if (!string.IsNullOrEmpty(data.Medico.PinCode))
                mPincodeMedico = Utility.GenericUtils.EncryptBase64(rsa, data.Medico.PinCode);
            else
                mCodiceFiscaleMedico = data.Medico.CodiceFiscale;
            string mCodiceFiscaleLavoratore = Utility.GenericUtils.EncryptBase64(rsa, data.Lavoratore.CodiceFiscale);

            // Same either-or rule as in Rettifica: only the non-empty one of the two doctor
            // identifiers is set.
            if (!string.IsNullOrEmpty(mCodiceFiscaleMedico))
                req.codiceFiscaleMedico = mCodiceFiscaleMedico;
            if (!string.IsNullOrEmpty(mPincodeMedico)) 
                req.pincodeMedico = mPincodeMedico;
            req.codiceFiscaleLavoratore = mCodiceFiscaleLavoratore;
            req.idCertificato = data.Receipt.IdCertificato;

            // invia la richiesta di certificato
            global::IllnessCertificate.AnnullamentoCertificatoServiceReference.AnnullamentoCertificato serv =
                new global::IllnessCertificate.AnnullamentoCertificatoServiceReference.AnnullamentoCertificato();
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
			    ( p1, p2, p3, p4) => {return p4 == System.Net.Security.SslPolicyErrors.None;};

            serv.Url = url;

            if (authCert != null)
            {
                serv.ClientCertificates.Add(authCert);
            }
            else
            {
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(username, password);
                serv.Credentials = credentials;
            }

            System.Net.WebRequest.DefaultWebProxy = null;
            if (!string.IsNullOrEmpty(proxyServer))
            {
                // configura il proxy
                System.Net.WebProxy wp = new System.Net.WebProxy(proxyServer, true);
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword))
                {
                    wp.Credentials =
                        new System.Net.NetworkCredential(proxyUsername, proxyPassword);
                }
                else
                {
                    wp.UseDefaultCredentials = true;
                }
                System.Net.WebRequest.DefaultWebProxy = wp;
            }
            global::IllnessCertificate.AnnullamentoCertificatoServiceReference.RicevutaAnnullamento mRA = null;
            if (authCert == null)
            {
                serv.Username = username;
                serv.Password = password;
            }
            try {
                mRA = serv.annullamentoCertificato(req);			
            }
            catch (System.Web.Services.Protocols.SoapException fex)
            {
                Elvetia.Security.CertificateManager.PersonalCertStore.Clear();
                if (fex.Message != null)
                {
                    ExceptionMessage(fex);
                }
            }
            catch (System.Exception ex)
            {
                if (ex.Message != null)
                {
                    ExceptionMessageAmbiente(ex);
                }
            }
			// On success only the receipt date and the annulment id change. IdCertificato keeps
			// the annulled id, which ToString prints in the annulment message.
			if (mRA.ricevutaNonOk != null)
			{
                throw GetError(mRA.ricevutaNonOk);
			}

            // aggiorno i dati del certificato
            data.Receipt.DataRicezione = mRA.ricevutaOk.dataRicezione;
            data.Receipt.IdAnnullamento = mRA.ricevutaOk.idAnnullamento;
			return data;		
		}
        /// <summary>
        /// Gestisce l'invio del certificato ristampe ed annullamenti
        /// ATTENZIONE : in caso di invio verifica anche se in caso di stampa il flag SoloCopiaLavoratore è true.
        /// </summary>
        public string SendMgr(
                              IllnessCertificateData Data,
                              TipoInvio TI,
                              bool SoloCopiaLavoratore,
                              string Username,
                              string Password,
                              string Pincode,
                              bool ProxyEnabled,
                              string ProxyServer,
                              string ProxyUsername,
                              string ProxyPassword,
                              string url_nuovo,
                              string url_rettifica,
                              string url_annulla,
                              System.Security.Cryptography.X509Certificates.X509Certificate2 sslCertificate,
                              bool DebudMode,
                              string debugDir,
                              System.Security.Cryptography.X509Certificates.X509Certificate2 authCert
                              )
        {
            // Chooses the service address, copies the proxy settings only when ProxyEnabled is
            // set, delegates the operation for TI to MedicalCertificate, records the new id and
            // renders the result. The work is done by MedicalCertificate's
            // InvioCertificatoMalattia, RettificaCertificatoMalattia and
            // AnnullaCertificatoMalattia, not by this class's Send, Rettifica or Annulla.
            string debugDirectoryPath = debugDir;
            string username = Username;
            string password = Password;
            // di default uso il pincode inviato da Millewin
            Data.Medico.PinCode = Pincode;
            string UrlService = string.Empty;
            switch (TI)
            {
                case TipoInvio.Nuovo:
                    UrlService = url_nuovo;
                    break;
                case TipoInvio.Rettifica:
                    UrlService = url_rettifica;
                    break;
                case TipoInvio.Annulla:
                    UrlService = url_annulla;
                    break;
            }
            UrlService = string.Empty;
            string proxy_address = "";
            string proxy_username = "";
            string proxy_password = "";
            // Proxy address and credentials are forwarded only when ProxyEnabled is true;
            // otherwise empty strings are passed on.
            if (ProxyEnabled == true) 
            {
                proxy_address = ProxyServer;
                proxy_username = ProxyUsername;
                proxy_password = ProxyPassword;
            }
            // The address is read from a value under HKEY_LOCAL_MACHINE, with the key opened
            // read-only. If the key or the value is absent, UrlService stays empty and the next
            // step falls back to the built-in endpoint.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey sub_key = key.OpenSubKey(
                "SOFTWARE\\Elvetia-Teltaza\\mw_acn", false);
            if (sub_key != null)
            {
                object value = sub_key.GetValue("SOGEI_urltest_CertificatiMedici");
                UrlService = value == null ? string.Empty : value.ToString();
            }

            // Whitespace around the registry value is trimmed. A value made only of spaces is not
            // empty, so it trims to an empty string and the send below is skipped.
            UrlService = string.IsNullOrEmpty(UrlService) ? "https://certservice.sanita.finanze.it/CertServiceWeb/CertificatiMedici" : UrlService.Trim();


            // The MedicalCertificate instance is built from the doctor's region code.
            MedicalCertificate mMC = new MedicalCertificate(Data.Medico.CodiceRegione);
            if (!string.IsNullOrEmpty(UrlService))
            {
                // With an empty address, or a TipoInvio outside the three cases, no operation runs
                // and Data goes to rendering unchanged.
                switch (TI)
                {
                    case TipoInvio.Nuovo:
                        Data = mMC.InvioCertificatoMalattia(
                                                            sslCertificate,
															DebudMode,
															debugDirectoryPath,
                                                            username,
                                                            password,
                                                            proxy_address,
                                                            proxy_username,
                                                            proxy_password,
                                                            UrlService,
                                                            Data, authCert);
                        break;
                    case TipoInvio.Rettifica:
                        Data = mMC.RettificaCertificatoMalattia(
                                                            sslCertificate,
                                                            DebudMode,
															debugDirectoryPath,
                                                            username,
                                                            password,
                                                            proxy_address,
                                                            proxy_username,
                                                            proxy_password,
                                                            UrlService,
                                                            Data, authCert);
                        break;
                    case TipoInvio.Annulla:
                        Data = mMC.AnnullaCertificatoMalattia(
                                                            sslCertificate,
                                                            DebudMode,
															debugDirectoryPath,
                                                            username,
                                                            password,
                                                            proxy_address,
                                                            proxy_username,
                                                            proxy_password,
                                                            UrlService,
                                                            Data, authCert);
                        break;
                }
            }
            // aggiono l'id per la stampa della data di invio
			_idCertificato = Data.Receipt.IdCertificato;
            // ritorna la stampa HTML della stampa
            return ToString(Data, TI, SoloCopiaLavoratore);
        }

        /// <summary>
        /// Returns the id stored by the last SendMgr call on this instance, or null before any such
        /// call.
        /// </summary>
        [Obsolete("Non usare. Verrà rimosso in future versioni.")]
		public string IdCertificato
		{
			get
			{
				return _idCertificato;
			}
		}

        /// <summary>
        /// Invia il certificato di malattia al sistema
        /// </summary>
        /// <param name="sSLCertificate">Parametri del certificato digitale</param>
        /// <param name="url">Url del servizio di invio</param>
        /// <param name="username">Nome utente di accesso al servizio</param>
        /// <param name="password">Parola d'ordine di accesso al servizio</param>
        /// <param name="proxyServer">Nome del Server proxy da utilizzare nella connessione al servizio</param>
        /// <param name="proxyUsername">Nome utente di accesso al server da utilizzare nella connessione al servizio</param>
        /// <param name="proxyPassword">Parola d'ordine di accesso al server da utilizzare nella connessione al servizio</param>
        /// <param name="data">Dati da utilizzare per la stampa del certificato</param>
        public IllnessCertificateData Send(System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
                        bool debug,
						string debugDir,
                        string username,
                        string password,
                        string proxyServer,
                        string proxyUsername,
                        string proxyPassword,
                        string url,
                        IllnessCertificateData data,
						System.Security.Cryptography.X509Certificates.X509Certificate2 authCert) {
			// Input checks run first. CheckData requires the doctor, date, diagnosis, worker and
			// residence fields that the request below reads.
			CheckParametriInvio(sSLCertificate, url, username, password);
			CheckData(data);

			global::IllnessCertificate.InvioCertificatoServiceReference.InvioCertificato1 req =
                new global::IllnessCertificate.InvioCertificatoServiceReference.InvioCertificato1();
			req.certificato = new global::IllnessCertificate.InvioCertificatoServiceReference.certificato();
            System.Security.Cryptography.RSACryptoServiceProvider rsa = 
                (System.Security.Cryptography.RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

			System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			    ( p1, p2, p3, p4) => {return p4 == System.Net.Security.SslPolicyErrors.None;};
            string mCodiceFiscaleMedico = "";
            string mPincodeMedico="";
            if (!string.IsNullOrEmpty(data.Medico.PinCode))
                mPincodeMedico = Utility.GenericUtils.EncryptBase64(rsa, data.Medico.PinCode);
            else
                mCodiceFiscaleMedico = data.Medico.CodiceFiscale;
            logger.Debug("---- Impostato pincode: " + mPincodeMedico);
            logger.Debug("---- Impostato cf: " + mCodiceFiscaleMedico);
            // The visit and certificate types are mapped to the service enums; a value outside the
            // known cases leaves the request field at its default.
            switch (data.TipoVisita)
            {
                case TipoVisita.Ambulatoriale:
                    req.certificato.visita = global::IllnessCertificate.InvioCertificatoServiceReference.tipoVisita.A;
                    break;
                case TipoVisita.Domiciliare:
                    req.certificato.visita = global::IllnessCertificate.InvioCertificatoServiceReference.tipoVisita.D;
                    break;
            }
            switch (data.TipoCertificato)
            {
                case TipoCertificato.Inizio:
                    req.certificato.tipoCertificato = global::IllnessCertificate.InvioCertificatoServiceReference.tipoCertificato.I;
                    break;
                case TipoCertificato.Continuazione:
                    req.certificato.tipoCertificato = global::IllnessCertificate.InvioCertificatoServiceReference.tipoCertificato.C;
                    break;
                case TipoCertificato.Ricaduta:
                    req.certificato.tipoCertificato = global::IllnessCertificate.InvioCertificatoServiceReference.tipoCertificato.R;
                    break;
            }
            string mCodiceFiscaleLavoratore = Utility.GenericUtils.EncryptBase64(rsa, data.Lavoratore.CodiceFiscale);
			req.medico = new global::IllnessCertificate.InvioCertificatoServiceReference.medico();
            if (!string.IsNullOrEmpty(mCodiceFiscaleMedico))
                req.medico.codiceFiscale = mCodiceFiscaleMedico;
			// Unlike codiceFiscale, which is set only when non-empty, pincode is always assigned
			// here, even as an empty string when the fiscal code is used.
			req.medico.pincode = mPincodeMedico;
			req.medico.codiceRegione = data.Medico.CodiceRegione;
			req.medico.codiceAsl = data.Medico.CodiceAsl;
			
			req.lavoratore = new global::IllnessCertificate.InvioCertificatoServiceReference.lavoratoreCifrato();
			req.lavoratore.codiceFiscale = mCodiceFiscaleLavoratore;
			
			req.residenzaODomicilioAbituale = new global::IllnessCertificate.InvioCertificatoServiceReference.indirizzo();
			// Street and house number are joined with one space and trailing spaces are removed.
			// Example: Via 'Via Roma' with NCivico '12' gives 'Via Roma 12', and with an empty or
			// null NCivico it gives 'Via Roma'.
			req.residenzaODomicilioAbituale.via = (data.Residenza.Via + " " + data.Residenza.NCivico).TrimEnd();
			req.residenzaODomicilioAbituale.cap  = data.Residenza.Cap;
			// When present, CodiceCatastale replaces comune and provincia in the request; those
			// two are sent only when CodiceCatastale is empty.
			if (!string.IsNullOrEmpty(data.Residenza.CodiceCatastale)) {
				req.residenzaODomicilioAbituale.codiceCatastale  = data.Residenza.CodiceCatastale;
			} else {
				req.residenzaODomicilioAbituale.comune  = data.Residenza.Comune;
				req.residenzaODomicilioAbituale.provincia = data.Residenza.Provincia;
			}
			
			// The reperibilita block is added only when its street is non-empty; otherwise the
			// request has no indirizzoDiReperibilita at all. Cognome inside the block is optional.
			if (!string.IsNullOrEmpty(data.Reperibilita.Indirizzo.Via)) {
				req.indirizzoDiReperibilita = new global::IllnessCertificate.InvioCertificatoServiceReference.reperibilita();
                if (!string.IsNullOrEmpty(data.Reperibilita.Cognome))
                    req.indirizzoDiReperibilita.cognome = data.Reperibilita.Cognome;
                req.indirizzoDiReperibilita.indirizzo = new global::IllnessCertificate.InvioCertificatoServiceReference.indirizzo();
				req.indirizzoDiReperibilita.indirizzo.via = (data.Reperibilita.Indirizzo.Via + " " + data.Reperibilita.Indirizzo.NCivico).TrimEnd();
				req.indirizzoDiReperibilita.indirizzo.cap = data.Reperibilita.Indirizzo.Cap;
				if (!string.IsNullOrEmpty(data.Reperibilita.Indirizzo.CodiceCatastale)) {
					req.indirizzoDiReperibilita.indirizzo.codiceCatastale = data.Reperibilita.Indirizzo.CodiceCatastale;
				} else {
					req.indirizzoDiReperibilita.indirizzo.comune = data.Reperibilita.Indirizzo.Comune;
					req.indirizzoDiReperibilita.indirizzo.provincia = data.Reperibilita.Indirizzo.Provincia;
				}
			}

			req.certificato.dataRilascio = data.DataRilascio;
			req.certificato.dataInizio = data.DataInizio;
			req.certificato.dataFine = data.DataFine;
            // An empty CodiceDiagnosi is left unset instead of being sent as an empty string;
            // CheckData has already required either it or NoteDiagnosi.
            if (!string.IsNullOrEmpty(data.CodiceDiagnosi))
                req.certificato.codiceDiagnosi = data.CodiceDiagnosi;
			req.certificato.noteDiagnosi = data.NoteDiagnosi;
			
			// invia la richiesta di certificato
			global::IllnessCertificate.InvioCertificatoServiceReference.InvioCertificato serv = 
			    new global::IllnessCertificate.InvioCertificatoServiceReference.InvioCertificato();
			serv.Url = url;
            if (authCert != null)
            {
                logger.Debug( "---- autenticazione tramite smartcard");
                serv.ClientCertificates.Add(authCert);
            }
            else
            {
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(username, password);
                serv.Credentials = credentials;
            }
			
            System.Net.WebRequest.DefaultWebProxy = null;
			// As in Rettifica and Annulla, the proxy is used whenever proxyServer is non-empty,
			// whereas OLDListaCertificati decides by its proxyEnabled flag.
			if (!string.IsNullOrEmpty(proxyServer)) {
				// configura il proxy
				System.Net.WebProxy wp = new System.Net.WebProxy(proxyServer, true);
				if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword)) {
                    logger.Debug("------------------- proxyUsername : " + proxyUsername);
                    logger.Debug("------------------- proxyPassword : ********");
                    wp.Credentials =
						new System.Net.NetworkCredential(proxyUsername, proxyPassword);
				} else {
					wp.UseDefaultCredentials=true;
                    logger.Debug("------------------- credenziali vuote");
                    logger.Debug("------------------- impostazione per uso credenziali default");
				}
                System.Net.WebRequest.DefaultWebProxy = wp;
			}
            global::IllnessCertificate.InvioCertificatoServiceReference.RicevutaCertificato mRC = null;
            if (authCert == null)
            {
                serv.Username = username;
                serv.Password = password;
            }
			// TraceExtension.XmlRequest and XmlResponse are static members and are logged only
			// after the call returns without an exception.
			try { 
				mRC = serv.invioCertificato(req);			

                if (TraceExtension.TraceExtension.XmlRequest != null)
                    Utility.Tools.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "INPS", "InvioCertificato", true, ".xml");
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    Utility.Tools.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "INPS", "InvioCertificato", true, ".xml");
                logger.Debug("---- CERTIFICATO INVIATO CORRETTAMENTE");
			}
			// TRATTAMENTO ERRORE
			catch (System.Web.Services.Protocols.SoapException fex) {
				
                logger.Error("-------- FaultException:");
                logger.Error(fex.Message);
                logger.Error(fex.InnerException);


                Elvetia.Security.CertificateManager.PersonalCertStore.Clear();

				if (fex.Message != null)
				{
                    ExceptionMessage(fex );
				}				
			}
			catch (System.Exception ex) {
                // Display the native error.
                logger.Error("-------- Exception:");
                logger.Error(ex.InnerException);

                
				if (ex.Message != null)
				{
                    ExceptionMessageAmbiente(ex);
				}		
			}


            if (mRC.ricevutaNonOk != null)
			{
                throw GetError(mRC.ricevutaNonOk);
			}


            // A new Receipt replaces data.Receipt and carries only the receipt date and the new
            // id, so any earlier receipt fields such as IdAnnullamento are not kept.
            Receipt mRK = new Receipt();
            mRK.DataRicezione = mRC.ricevutaOk.dataRicezione;
            mRK.IdCertificato = mRC.ricevutaOk.idCertificato;
            data.Receipt = mRK;
            return data;
		}

        /// <summary>
        /// Joins every error that has a non-empty tipoErrore into lines of the form '[Errore code]
        /// descrizione' and returns, rather than throws, an IllnessCertificateException; the
        /// callers throw it. The type stays InvalidParameters unless a code is 997, 998 or 999,
        /// which switches it to ServerUnreachable for good and appends a help-desk line chosen by
        /// the CalledFromNORLEBEX flag. Example: codes '100' and '998' give two lines plus one help
        /// line, with type ServerUnreachable; an empty array gives an empty message of type
        /// InvalidParameters.
        /// </summary>
        private Exception GetError(  global::IllnessCertificate.InvioCertificatoServiceReference.errore[] errori)
        {
            string mError = "";
            IllnessCertificateErrorType mErrorType = IllnessCertificateErrorType.InvalidParameters;
            foreach (global::IllnessCertificate.InvioCertificatoServiceReference.errore mErr in errori)
            {
                // Entries without a code are skipped entirely, even when they carry a description.
                if (string.IsNullOrEmpty(mErr.tipoErrore)) continue;
                mError += "[Errore " + mErr.tipoErrore + "] " + mErr.descrizione + "\n";
                if ("997".Equals(mErr.tipoErrore) || "998".Equals(mErr.tipoErrore) || "999".Equals(mErr.tipoErrore))
                {
                    mErrorType = IllnessCertificateErrorType.ServerUnreachable;
                    if (MedicalCertificate.CalledFromNORLEBEX)
                    {
                        mError += "Contattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema."; 
                    } else 
                    {
                        mError +=  "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
                    }
                }
            }  
            return new IllnessCertificateException(mErrorType, mError);
		}	

		/// <summary>
		/// Same rules as the InvioCertificatoServiceReference overload, applied to the annulment
		/// service's error type; used by Annulla.
		/// </summary>
		private Exception GetError(global::IllnessCertificate.AnnullamentoCertificatoServiceReference.errore[] errori)
		{
			string mError = "";
            IllnessCertificateErrorType mErrorType = IllnessCertificateErrorType.InvalidParameters;
			foreach (global::IllnessCertificate.AnnullamentoCertificatoServiceReference.errore mErr in errori) {
				if (string.IsNullOrEmpty(mErr.tipoErrore)) continue;
				mError += "[Errore " + mErr.tipoErrore + "] " + mErr.descrizione + "\n";
                if ("997".Equals(mErr.tipoErrore) || "998".Equals(mErr.tipoErrore) || "999".Equals(mErr.tipoErrore))
                {
                    mErrorType = IllnessCertificateErrorType.ServerUnreachable;
                    if (MedicalCertificate.CalledFromNORLEBEX)
                    {
                        mError += "Contattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
                    } else {
                        mError +=  "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
                    }
                }
			}			
            return new IllnessCertificateException(mErrorType, mError);
		}	

        /// <summary>
        /// Same rules again for the correction service's error type; used by Rettifica.
        /// </summary>
        private Exception GetError(global::IllnessCertificate.RettificaCertificatoServiceReference.errore[] errori)
        {
            string mError = "";
            IllnessCertificateErrorType mErrorType = IllnessCertificateErrorType.InvalidParameters;
            foreach (global::IllnessCertificate.RettificaCertificatoServiceReference.errore mErr in errori)
            {
                if (string.IsNullOrEmpty(mErr.tipoErrore)) continue;
                mError += "[Errore " + mErr.tipoErrore + "] " + mErr.descrizione + "\n";
                if ("997".Equals(mErr.tipoErrore) || "998".Equals(mErr.tipoErrore) || "999".Equals(mErr.tipoErrore))
                {
                    mErrorType = IllnessCertificateErrorType.ServerUnreachable;
                    if (MedicalCertificate.CalledFromNORLEBEX)
                    {
                        mError += "Contattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
                    }
                    else
                    {
                        mError +=  "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
                    }
                }
            }
            return new IllnessCertificateException(mErrorType, mError);
        }	

        /// <summary>
        /// Same rules for the list service's error type; used by OLDListaCertificati.
        /// </summary>
        private Exception GetError(global::IllnessCertificate.ListaCertificatiServiceReference.errore[] errori)
        {
            string mError = "";
            IllnessCertificateErrorType mErrorType = IllnessCertificateErrorType.InvalidParameters;
            foreach (global::IllnessCertificate.ListaCertificatiServiceReference.errore mErr in errori)
            {
                if (string.IsNullOrEmpty(mErr.tipoErrore)) continue;
                mError += "[Errore " + mErr.tipoErrore + "] " + mErr.descrizione + "\n";
                if ("997".Equals(mErr.tipoErrore) || "998".Equals(mErr.tipoErrore) || "999".Equals(mErr.tipoErrore))
                {
                    mErrorType = IllnessCertificateErrorType.ServerUnreachable;
                    if (MedicalCertificate.CalledFromNORLEBEX)
                    {
                        mError += "Contattare il call center Dalbeno del progetto Medici in Rete (0432.557313) per segnalare il problema.";
                    }
                    else
                    {
                        mError +=  "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
                    }
                }
            }
            return new IllnessCertificateException(mErrorType, mError);
        }	

        /// <summary>
        /// Renders the outcome. For any TipoInvio other than Annulla it returns the output of
        /// IllnessCertificatePrinter.Print, with the annulment flag passed as false. For Annulla it
        /// returns one line with the certificate id, the date as yyyy-MM-dd and IdAnnullamento. The
        /// date is DateTime.Today at rendering time, not the receipt's DataRicezione. This is an
        /// overload, not an override of object.ToString, so it runs only when called with these
        /// arguments.
        /// </summary>
        public string ToString(IllnessCertificateData data, TipoInvio tipoinvio, bool soloCopiaLavoratore) 
		{
			string OutputData=string.Empty;
            if (tipoinvio != TipoInvio.Annulla)
            {
                IllnessCertificatePrinter mIC = new IllnessCertificatePrinter();
                OutputData = mIC.Print(data, soloCopiaLavoratore, false);
            }
            else
            {
                OutputData = "Il Certificato " + data.Receipt.IdCertificato + " è stato annullato in data " + DateTime.Today.ToString("yyyy-MM-dd") 
                    + " con protocollo " + data.Receipt.IdAnnullamento;
            }
			return OutputData;
		}

		/// <summary>
		/// Controlla la validita dei dati del certificato prima dell'invio
		/// </summary>
		/// <param name="data">Dati da utilizzare per la stampa del certificato</param>
		public static void CheckData(IllnessCertificateData data) {
			bool mError = false;
			string mDescrizione = "";
			if (string.IsNullOrEmpty(data.Medico.Cognome)) {
				mError = true;
				mDescrizione += "Cognome/Nome Medico Vuoto!\n";
			}
			if (string.IsNullOrEmpty(data.Medico.CodiceRegione)) {
				mError = true;
				mDescrizione += "Codice Regione Medico Vuoto!\n";
			}
			if (string.IsNullOrEmpty(data.Medico.CodiceAsl)) {
				mError = true;
				mDescrizione += "ASL Medico Vuoto!\n";
			}
			// The earliest allowed release date is midnight yesterday. Example: at any time today,
			// a DataRilascio of yesterday at 08:00 passes, while one of two days ago at 23:59
			// fails.
			DateTime mDataMinima = DateTime.Today.AddDays(-1);
			if (data.DataRilascio < mDataMinima) {
				mError = true;
				mDescrizione += "Data Rilascio non può essere inferiore a ieri!\n";
			}
			// The start/end order is checked only when no earlier check failed, so with an empty
			// CodiceAsl, for instance, a reversed range is not reported in the same message.
			if (!mError) {
				if (data.DataFine < data.DataInizio) {
					mError = true;
					mDescrizione += "Data Fine Prognosi non può essere precedente alla data di Inizio Malattia!\n";
				}
			}
			// Either a diagnosis code or free-text notes is enough; the check fails only when both
			// are empty.
			if (string.IsNullOrEmpty(data.CodiceDiagnosi) && string.IsNullOrEmpty(data.NoteDiagnosi)) {
				mError = true;
				mDescrizione += "Codice Nosologico e/o Diagnosi Non Specificato!\n";
			}	
			if (string.IsNullOrEmpty(data.Lavoratore.Cognome)) {
				mError = true;
				mDescrizione += "Cognome Lavoratore Non Specificato!\n";
			}
			if (string.IsNullOrEmpty(data.Lavoratore.Nome)) {
				mError = true;
				mDescrizione += "Nome Lavoratore Non Specificato!\n";
			}
			// CodiceFiscaleUtils.Check runs only on a non-empty code, so an empty code produces
			// just the 'Non Specificato' line.
			if (string.IsNullOrEmpty(data.Lavoratore.CodiceFiscale)) {
				mError = true;
				mDescrizione += "Codice Fiscale Lavoratore Non Specificato!\n";
			} else {
			    if (!Utility.CodiceFiscaleUtils.Check(data.Lavoratore.CodiceFiscale)) {
					mError = true;
					mDescrizione += "Codice Fiscale Lavoratore Non Valido!\n";
			    }
			}
			if (string.IsNullOrEmpty(data.Lavoratore.ComuneNascita)) {
				mError = true;
				mDescrizione += "Luogo Nascita Lavoratore Non Specificato!\n";
			}
			// Street, comune and CAP of the residence are required here, even though Send sends
			// comune only when CodiceCatastale is empty.
			if (string.IsNullOrEmpty(data.Residenza.Via)) {
				mError = true;
				mDescrizione += "Indirizzo Domicilio Lavoratore Non Specificato!\n";
			}
			if (string.IsNullOrEmpty(data.Residenza.Comune)) {
				mError = true;
				mDescrizione += "Comune Domicilio Lavoratore Non Specificato!\n";
			}
			if (string.IsNullOrEmpty(data.Residenza.Cap)) {
				mError = true;
				mDescrizione += "CAP Domicilio Lavoratore Non Specificato!\n";
			}
			if (mError) {
				throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, mDescrizione);
			}
        }

        /// <summary>
        /// Writes a ready string to filename, replacing any existing file, using Encoding.Default,
        /// which is the system's ANSI code page; the using block closes the file even if Write
        /// throws.
        /// </summary>
        public void Print(string data, string filename)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Default))
            {
                sw.Write(data);
            }
        }
		/// <summary>
		/// Effettua la stampa del certificato
		/// </summary>
		/// <param name="data">Dati da utilizzare per la stampa del certificato</param>
		public void Print(IllnessCertificateData data, TipoInvio tipoinvio, bool soloCopiaLavoratore, string filename) 
		{
			// Builds the same text as ToString, except that the annulment message breaks the line
			// before 'in data', and then overwrites filename with Encoding.Default.
			string OutputData=string.Empty;
            if (tipoinvio != TipoInvio.Annulla)
            {
                IllnessCertificatePrinter mIC = new IllnessCertificatePrinter();
                OutputData = mIC.Print(data, soloCopiaLavoratore, false);
            }
            else
            {
                OutputData = "Il Certificato " + data.Receipt.IdCertificato + " è stato annullato\nin data "
                    + DateTime.Today.ToString("yyyy-MM-dd")
                    + " con protocollo " + data.Receipt.IdAnnullamento;
            }
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Default);
            try
            {
                sw.Write(OutputData);
            }
            finally
            {
                // The finally block disposes the writer even when Write throws, with the same
                // effect as the using block in the other overload.
                if (sw != null) ((IDisposable)sw).Dispose();
            }
		}

        public List<IllnessCertificateData> ListaCertificati(
                System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
                bool debug,
                string debugDir,
                string url,
                string username,
                string password,
                bool proxyEnabled,
                string proxyServer,
                string proxyUsername,
                string proxyPassword,
                Medico medico,
                string codiceFiscaleLavoratore,
                DateTime dataDa,
                DateTime dataA,
                System.Security.Cryptography.X509Certificates.X509Certificate2 authCert
            )
        {
            // The url argument is replaced before use: the address comes from the same registry
            // value and built-in endpoint as in SendMgr. The query itself is done by
            // MedicalCertificate.ListaCertificatiMalattia, built from the doctor's region code,
            // and no input checks run in this method.
            url = string.Empty;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey sub_key = key.OpenSubKey(
                "SOFTWARE\\Elvetia-Teltaza\\mw_acn", false);
            if (sub_key != null)
            {
                object value = sub_key.GetValue("SOGEI_urltest_CertificatiMedici");
                url = value == null ? string.Empty : value.ToString();
            }
            url = string.IsNullOrEmpty(url) ? "https://certservice.sanita.finanze.it/CertServiceWeb/CertificatiMedici" : url.Trim();

            MedicalCertificate mCert = new MedicalCertificate(medico.CodiceRegione);
            List<IllnessCertificateData> mList = mCert.ListaCertificatiMalattia(sSLCertificate, debug, debugDir, url, username, password,
                                       proxyEnabled, proxyServer, proxyUsername, proxyPassword,
                                       medico, codiceFiscaleLavoratore, dataDa, dataA, authCert);
            return mList;
        }

       
        /// <summary>
        /// Lists certificates directly through the ListaCertificati proxy, using the url as passed
        /// in. Unlike the senders, it always identifies the doctor by the encrypted PIN, and it
        /// uses the proxy according to proxyEnabled rather than according to whether proxyServer is
        /// empty.
        /// </summary>
        public List<IllnessCertificateData> OLDListaCertificati(
                System.Security.Cryptography.X509Certificates.X509Certificate2 sSLCertificate,
                bool debug,
                string debugDir,
                string url,
                string username,
                string password,
                bool proxyEnabled,
                string proxyServer,
                string proxyUsername,
                string proxyPassword,
                Medico medico,
                string codiceFiscaleLavoratore,
                DateTime dataDa,
                DateTime dataA,
                System.Security.Cryptography.X509Certificates.X509Certificate2 authCert
            ) 
        {
            // controllo parametri di chiamata
            CheckParametriInvio(sSLCertificate, url, username, password);
            // Both checks throw before any key or request is built.
            CheckDataListaCertificati(medico, codiceFiscaleLavoratore);
            // inizializzazione
            System.Security.Cryptography.RSACryptoServiceProvider rsaKey = 
                (System.Security.Cryptography.RSACryptoServiceProvider)sSLCertificate.PublicKey.Key;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			    ( p1, p2, p3, p4) => {return p4 == System.Net.Security.SslPolicyErrors.None;};
            string mPincodeMedico = "";
            // The PIN is encrypted unconditionally; CheckDataListaCertificati has already rejected
            // an empty one.
            mPincodeMedico = Utility.GenericUtils.EncryptBase64(rsaKey, medico.PinCode);

            // parametri
            global::IllnessCertificate.ListaCertificatiServiceReference.ListaCertificati1 req =
                new global::IllnessCertificate.ListaCertificatiServiceReference.ListaCertificati1();
            req.codiceFiscaleLavoratore = Utility.GenericUtils.EncryptBase64(rsaKey, codiceFiscaleLavoratore);
            req.medico = new global::IllnessCertificate.ListaCertificatiServiceReference.medico();
            req.medico.pincode = mPincodeMedico;
            req.medico.codiceRegione = medico.CodiceRegione;
            req.medico.codiceAsl = medico.CodiceAsl;
            req.dataInizioRicerca = dataDa;
            req.dataFineRicerca = dataA;
            // XmlSerializer writes an optional value-type element only when its matching Specified
            // flag is true, so without these two lines the search dates would be left out of the
            // request.
            req.dataFineRicercaSpecified = true;
            req.dataInizioRicercaSpecified = true;

            // invio richiesta
            global::IllnessCertificate.ListaCertificatiServiceReference.ListaCertificati serv = new global::IllnessCertificate.ListaCertificatiServiceReference.ListaCertificati();
            serv.Url = url;
            if (authCert != null)
            {
                serv.ClientCertificates.Add(authCert);
            }
            else
            {
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(username, password);
                serv.Credentials = credentials;
            }

            System.Net.WebRequest.DefaultWebProxy = null;
            if (proxyEnabled) {
                System.Net.WebProxy wp = new System.Net.WebProxy(proxyServer, true);
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword)) {
                    wp.Credentials =
                        new System.Net.NetworkCredential(proxyUsername, proxyPassword);
                }
                else {
                    wp.UseDefaultCredentials = true;
                }
                System.Net.WebRequest.DefaultWebProxy = wp;
            }				
            global::IllnessCertificate.ListaCertificatiServiceReference.RicevutaLista mRL = null;
            if (authCert == null)
            {
                serv.Username = username;
                serv.Password = password;
            }
            try {
                mRL = serv.listaCertificati(req);
            }
            catch (System.Exception ex) {
                // Every exception, SOAP or not, clears the store and then goes to
                // ExceptionMessage, which matches on the message text and throws.
                Elvetia.Security.CertificateManager.PersonalCertStore.Clear();
                if (ex.Message != null)
                {
                    ExceptionMessage(ex);
                }
                if (MedicalCertificate.CalledFromNORLEBEX)
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG);
                }
                throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                IllnessCertificateMessage.MSG_SERV_NON_RAGG);
            }

            if (mRL.ricevutaNonOk != null)
            {
                throw GetError(mRL.ricevutaNonOk);
			}

            // Success entries are converted by TrasformaListaCertificati, one
            // IllnessCertificateData per entry and in the same order.
            List<IllnessCertificateData> mLisData = TrasformaListaCertificati(mRL.ricevutaOk);
            return mLisData;
        }

        /// <summary>
        /// Maps a fault text to a typed exception and always throws. NORLEBEX reads only the SOAP
        /// Detail; other regions read ex.Message. Checks go in order and the first match wins.
        /// </summary>
        public static void ExceptionMessage(Exception ex) {
            if (MedicalCertificate.CalledFromNORLEBEX)
            {
                // Only an exception whose exact type is SoapException and that has a Detail
                // element is inspected here. A subclass, or a null Detail, falls through to a
                // ServerUnreachable exception that carries ex.Message.
                if (ex.GetType() == typeof(System.Web.Services.Protocols.SoapException) && ((System.Web.Services.Protocols.SoapException)ex).Detail != null)
                {
                    // The Detail text is lowercased before each Contains, so the lowercase phrases
                    // match regardless of the case the service uses.
                    if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("rejected by policy"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("password scaduta"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.PasswordExpired,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_PASSW_EXPIRED);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("utente scaduto"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.UserDisabled,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_USER_DISABLED);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("credenziali invalide"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_CRED_NOT_VALID);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("utente non valido"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_USER_INVALID);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("unauthorized"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_AUTHENTICATION_ERROR);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("internal error"))
                    {
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                    IllnessCertificateMessageNORLEBEX.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                    }
                    else if (((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText.ToLower().Contains("<descrizione"))
                    {
                        // Extracts the text between the first '<descrizione' and the next
                        // '</descrizione' in the Detail text. Example: '...<descrizione>Dati
                        // errati</descrizione>...' puts mIndex just past the 13 characters of
                        // '<descrizione>', then cuts at the closing tag, which leaves 'Dati
                        // errati'.
                        string mMessage = ((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText;
                        int mIndex = mMessage.ToLower().IndexOf("<descrizione") + "<descrizione>".Length;
                        mMessage = mMessage.Substring(mIndex);
                        int mIndex2 = mMessage.ToLower().IndexOf("</descrizione");
                        mMessage = mMessage.Substring(0, mIndex2);
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, mMessage);

                    }
                    else
                    {
                        // Any other Detail text is passed on to the user unchanged, as
                        // ServerUnreachable.
                        throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                    ((System.Web.Services.Protocols.SoapException)ex).Detail.InnerText);
                    }
                    
                }
                throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable, ex.Message);
            }
            else
            {
                // Outside NORLEBEX the message text is matched, so the checks depend on the wording the
                // service uses in the fault.
                if (ex.Message.ToLower().Contains("rejected by policy"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                else if (ex.Message.ToLower().Contains("password scaduta"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.PasswordExpired,
                                IllnessCertificateMessage.MSG_SERV_PASSW_EXPIRED);
                }
                else if (ex.Message.ToLower().Contains("utente scaduto"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.UserDisabled,
                                IllnessCertificateMessage.MSG_SERV_USER_DISABLED);
                }
                else if (ex.Message.ToLower().Contains("credenziali invalide"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                                IllnessCertificateMessage.MSG_SERV_CRED_NOT_VALID);
                }
                else if (ex.Message.ToLower().Contains("utente non valido"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.Unauthorized,
                                IllnessCertificateMessage.MSG_SERV_USER_INVALID);
                }
                else if (ex.Message.ToLower().Contains("unauthorized"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.RejectedByPolicy,
                                IllnessCertificateMessage.MSG_SERV_AUTHENTICATION_ERROR);
                }
                else if (ex.Message.ToLower().Contains("internal error"))
                {
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                IllnessCertificateMessage.MSG_SERV_NON_RAGG_CRT_ACCODATO);
                }
                else
                {
                    // Unmatched messages are shown verbatim as ServerUnreachable.
                    throw new IllnessCertificateException(IllnessCertificateErrorType.ServerUnreachable,
                                    ex.Message
                                    );
                }
            }
        }

        /// <summary>
        /// Converts each successful list entry into a new IllnessCertificateData. Only the dates,
        /// the diagnosis, the two type fields and a new Receipt are set from the entry, and the
        /// output keeps the order of the input array.
        /// </summary>
        private List<IllnessCertificateData> TrasformaListaCertificati (global::IllnessCertificate.ListaCertificatiServiceReference.ricevutaListaOkDatiCertificato[] ricevutaOk)
        {
            List<IllnessCertificateData> mList  = new List<IllnessCertificateData>();
            foreach( global::IllnessCertificate.ListaCertificatiServiceReference.ricevutaListaOkDatiCertificato mData in ricevutaOk)
            {
                IllnessCertificateData mD = new IllnessCertificateData();
                mD.CodiceDiagnosi = mData.certificato.codiceDiagnosi;
                mD.DataFine = mData.certificato.dataFine;
                mD.DataInizio = mData.certificato.dataInizio;
                mD.DataRilascio = mData.certificato.dataRilascio;
                mD.NoteDiagnosi = mData.certificato.noteDiagnosi;
                // Unknown enum values leave the new object's default value for TipoCertificato
                // and, in the next switch, TipoVisita.
                switch (mData.certificato.tipoCertificato) {
                    case global::IllnessCertificate.ListaCertificatiServiceReference.tipoCertificato.I:
                        mD.TipoCertificato = TipoCertificato.Inizio;
                        break;
                    case global::IllnessCertificate.ListaCertificatiServiceReference.tipoCertificato.C:
                        mD.TipoCertificato = TipoCertificato.Continuazione;
                        break;
                    case global::IllnessCertificate.ListaCertificatiServiceReference.tipoCertificato.R:
                        mD.TipoCertificato = TipoCertificato.Ricaduta;
                        break;
                }
                switch (mData.certificato.visita) {
                    case global::IllnessCertificate.ListaCertificatiServiceReference.tipoVisita.A:
                        mD.TipoVisita = TipoVisita.Ambulatoriale;
                        break;
                    case global::IllnessCertificate.ListaCertificatiServiceReference.tipoVisita.D:
                        mD.TipoVisita = TipoVisita.Domiciliare;
                        break;
                }

                Receipt mRic = new Receipt();
                mRic.DataRicezione = mData.dataRicezione;
                // Annulled entries get the certificate id in IdAnnullamento as well as in
                // IdCertificato; other entries leave IdAnnullamento at the new Receipt's default.
                if (mData.annullato)
                {
                    mRic.IdAnnullamento =mData.idCertificato;
                    mRic.IdCertificato = mData.idCertificato;
                }
                else
                {
                    mRic.IdCertificato = mData.idCertificato;
                }
                mD.Receipt  = mRic;
                mList.Add(mD);
            }
            return mList;
        }

        /// <summary>
        /// Validates the input for OLDListaCertificati. A null medico throws at once; after that,
        /// an empty PinCode, CodiceRegione, CodiceAsl or worker fiscal code each adds a line to one
        /// InvalidParameters exception. Unlike the send checks, the PIN is required even when a
        /// fiscal code exists, because the list request carries only the encrypted PIN.
        /// </summary>
        public static void CheckDataListaCertificati(Medico medico, string codiceFiscaleLavoratore) {
            if (medico == null)
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters,
                    "Medico Non Specificato!");

            bool mError = false; string mDescrizione = "";
            if (string.IsNullOrEmpty(medico.PinCode)) { mError = true; mDescrizione += "PinCode Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(medico.CodiceRegione)) { mError = true; mDescrizione += "Codice Regione Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(medico.CodiceAsl)) { mError = true; mDescrizione += "Codice Asl Medico Non Specificato!\n"; }
            if (string.IsNullOrEmpty(codiceFiscaleLavoratore)) { mError = true; mDescrizione += "Codice Fiscale Lavoratore Non Specificato!\n"; }
            if (mError)
            {
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidParameters, mDescrizione);
            }
		}
	}
}
