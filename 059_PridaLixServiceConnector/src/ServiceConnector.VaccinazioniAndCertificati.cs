/*
 * Wraps calls to two SOAP services, the vaccination service (AAGC) and the certificate service
 * (CERT), and one digit-filtering helper. Each service method follows the same sequence: set
 * process-wide TLS settings, build a channel factory from the endpoint configuration named by the
 * port, attach certificates, rewrite the endpoint address for the ASL province, then create the
 * channel and call the operation. Operator and application data are filled by GetDatiOperatore and
 * GetDatiApplicazione and sent as headers. In the finally block each method closes the factory and
 * logs the request and response XML captured in the static MessageInspector fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.Xml;
using System.Xml.XPath;
using System.Net;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using Polly;
using Polly.Retry;

namespace PridaLix.ServiceConnector;
    public partial class ServiceConnector
    {        
	    // Metodo getVaccinazioni
	    public AAGCServiceNew.getVaccinazioniResponseItem GetVaccinazioni(dynamic request)
	    {
	        // ServicePointManager is static, so this callback applies to every HTTPS connection in
	        // the process. A server certificate is accepted only when the SSL policy reports no
	        // errors.
	        ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
	        {
	            return errors == SslPolicyErrors.None;
	        };

	        // Also process-wide: from here on, new connections negotiate TLS 1.2 only.
	        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

	        // The factory reads the "AAGCPort" endpoint from SistConfiguration, and the using
	        // block disposes it after the finally block has run.
	        using (var ch = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort",
		               this.SistConfiguration, null))
	        {
	            // These static captures are shared by every connector instance, so they are
	            // cleared before the call to keep the logs from showing an earlier exchange.
	            MessageInspector.xmlRequest = String.Empty;
	            MessageInspector.xmlResponse = String.Empty;

	            // The client certificate authenticates this caller. The default service
	            // certificate is the one the client uses for the service when it is not obtained
	            // from the service.
	            ch.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
	            ch.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                // The identity is saved so that the rebuilt address keeps it, because a new
                // EndpointAddress built from a URI alone would carry no identity.
                var identity = ch.Endpoint.Address.Identity;
                // GetEndpointUrl derives the real URL from the configured one and ProvinciaAsl.
                // This must happen before CreateChannel, which builds the channel from the
                // endpoint as it stands.
                ch.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(ch.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), identity);
  

                // The debugging behavior is added before the channel is created so that it takes
                // part in the channel's pipeline.
                if (Utility.IsGateDebugging())
                {
                    ch.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                try
		        {
		            AAGCServiceNew.AAGC service = ch.CreateChannel();

			        // Creo le informazioni sull'operatore
			        var datiOperatore = new AAGCServiceNew.datiOperatore();
			        // Both helpers fill the header objects passed by ref. The same overloads are
			        // used for the AAGC and CERT proxy types.
			        this.GetDatiOperatore(ref datiOperatore);

		            var datiApplicativo = new AAGCServiceNew.datiApplicativo();
		            // The call below reads its arguments from the dynamic request through each
		            // member's Value. They are bound at run time, so a missing member fails at the
		            // call, not at compile time.
		            this.GetDatiApplicazione(ref datiApplicativo);
			        
			        // Chiamo il metodo per recuperare le vaccinazioni
			        AAGCServiceNew.getVaccinazioniResponseItem response = service.getVaccinazioni(
                        datiOperatore, datiApplicativo, codiceFiscaleAssistito: request.codiceFiscaleAssistito.Value,
                        tipologiaErogatore: request.tipologiaErogatore.Value, codiceFiscaleInvocante: request.codiceFiscaleInvocante.Value);
			        
			         // The finally block still runs before control returns, so the factory is
			         // closed and the exchange is logged on success too.
			         return response;
		        }
		        catch (Exception e)
		        {
			        // Abort tears the factory down without a graceful shutdown. The exception then
			        // goes back to the caller, and the finally block still runs.
			        ch.Abort();
			        throw e;
		        }
		        finally
		        {
                    // Chiamo il chiudi del canale
			        ch.Close();

                    // Scrivo i log
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
			        // GetCurrentMethod().Name tags both log entries with this method's name, which
			        // here is GetVaccinazioni.
			        Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
		        }
	        }
	    }

	    /// <summary>
	    /// Returns only the digit characters of the input. It returns null for null or empty input
	    /// and an empty string when the input has no digits.
	    /// </summary>
	    public static string GetNumbers(string input)
	    {
	        try
	        {
                if (String.IsNullOrEmpty(input))
		            return null;
                // Char.IsDigit keeps Unicode decimal digits, so for example "AB-12 3" becomes
                // "123".
                return new string(input.Where(c => Char.IsDigit(c)).ToArray());
            } catch (Exception)
            {
		        return null;
            }
        }

		
        // Metodo DeleteVaccinazione
        public AAGCServiceNew.deleteVaccinazioneResItem DeleteVaccinazione(dynamic request)
        {
            // Same global certificate check and TLS setting as in GetVaccinazioni, repeated so
            // that this method does not depend on a call order.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
            {
                return errors == SslPolicyErrors.None;
            };

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (var ch = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort",
                       this.SistConfiguration, null))
            {
                // Cleared for the same reason as in GetVaccinazioni, so the logged XML belongs to
                // this delete call.
                MessageInspector.xmlRequest = String.Empty;
                MessageInspector.xmlResponse = String.Empty;

                ch.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                ch.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                var identity = ch.Endpoint.Address.Identity;
                ch.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(ch.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), identity);


                if (Utility.IsGateDebugging())
                {
                    ch.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }

                try
                {
                    AAGCServiceNew.AAGC service = ch.CreateChannel();

                    // Creo le informazioni sull'operatore
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    // The operator and application headers are built exactly as for the read call,
                    // and only the operation and its dynamic arguments differ.
                    this.GetDatiOperatore(ref datiOperatore);

                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    this.GetDatiApplicazione(ref datiApplicativo);

                    // Chiamo il metodo per cancellare la vaccinazione
                    AAGCServiceNew.deleteVaccinazioneResItem response = service.deleteVaccinazione(
                        datiOperatore, datiApplicativo, codiceFiscaleVaccinatore: request.codiceFiscaleVaccinatore.Value,
                        idVaccinazione: request.idVaccinazione.Value);

                    // Returns the service's result item as it stands, and the finally block closes
                    // the factory before the value reaches the caller.
                    return response;
                }
                catch (Exception e)
                {
                    ch.Abort();
                    throw e;
                }
                finally
                {
                    // Chiamo il chiudi del canale
                    ch.Close();

                    // Scrivo i log
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    // Logged under the name DeleteVaccinazione, after the factory has been closed.
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        // Registra Certificato del servizio CERT (modifiche funzionali)
		public CERTServiceNew.registrareCertificatiResponse RegistraCertificato(byte[] certificatoBase64)
		{
			// Registers a certificate through the CERT service, using the "CERTPort" configuration
			// and the same certificate and endpoint setup as the AAGC calls.
			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
			{
				return errors == SslPolicyErrors.None;
			};

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			
			using (var ch = new ConfigurationChannelFactory<CERTServiceNew.CERT>("CERTPort",
				       this.SistConfiguration, null))
			{
				// Here the credential and address setup sits inside the try, so a failure while
				// configuring also leads to Abort and the logging in finally.
				try
				{
					ch.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
					ch.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

					var identity = ch.Endpoint.Address.Identity;
					ch.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(ch.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), identity);

					if (Utility.IsGateDebugging())
					{
						ch.Endpoint.Behaviors.Add(new MyEndpointBehavior());
					}

					// Creo il canale di comunicazione in base alla configurazione del canale
					CERTServiceNew.CERT service = ch.CreateChannel();

					// Creo le informazioni sull'operatore
					var datiOperatore = new CERTServiceNew.datiOperatore();
					this.GetDatiOperatore(ref datiOperatore);

					var datiApplicativo = new CERTServiceNew.datiApplicativo();
					this.GetDatiApplicazione(ref datiApplicativo);

					// The byte array is placed unchanged in the request body next to the two
					// header objects. It is this wrapped message contract that the operation
					// takes.
					var request = new CERTServiceNew.registrareCertificatiRequest(new CERTServiceNew.registrareCertificatiRequestBody(datiOperatore, datiApplicativo, certificatoBase64));

					// Chiamo il metodo per registrare il certificato
					CERTServiceNew.registrareCertificatiResponse response = service.registrareCertificati(request);

					// Restituisco la risposta del servizio
	                return response;
				}
				catch (Exception ex)
				{
					// Aborts the factory on any failure, then passes the exception on to the
					// caller.
					ch.Abort();
					throw ex;
				}
				finally
				{
					ch.Close();
					// Logs whatever MessageInspector holds at this point, under the name
					// RegistraCertificato.
					Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
					Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
				}
			}
		}

		//Annulla Certificato del servizio CERT(modifiche funzionali)
		public string AnnullaCertificato(string protocollo)
		{
			// Cancels a certificate identified by its protocol string, using the same CERT channel
			// setup as RegistraCertificato.
			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
			{
				return errors == SslPolicyErrors.None;
			};

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			
			using (var ch = new ConfigurationChannelFactory<CERTServiceNew.CERT>("CERTPort",
				       this.SistConfiguration, null))
			{
				try
				{
					ch.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
					ch.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

					var identity = ch.Endpoint.Address.Identity;
					ch.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(ch.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), identity);
					

					if (Utility.IsGateDebugging())
					{
						ch.Endpoint.Behaviors.Add(new MyEndpointBehavior());
					}

					// Creo il canale di comunicazione in base alla configurazione del canale
					CERTServiceNew.CERT service = ch.CreateChannel();

					// Creo le informazioni sull'operatore
					var datiOperatore = new CERTServiceNew.datiOperatore();
					this.GetDatiOperatore(ref datiOperatore);

					var datiApplicativo = new CERTServiceNew.datiApplicativo();
					this.GetDatiApplicazione(ref datiApplicativo);

					// The protocol value goes into the request body unchanged, and no check for
					// null or empty is made here.
					var request = new CERTServiceNew.annullareCertificatoRequest(new CERTServiceNew.annullareCertificatoRequestBody(datiOperatore, datiApplicativo, protocollo));

					// Chiamo il metodo per annullare il certificato
					CERTServiceNew.annullareCertificatoResponse response = service.annullareCertificato(request);
	                
					// Restituisco l'esito dell'annullamento
	                return response.Body.@return;
				}
				catch (Exception ex)
				{
					// The factory is aborted and the exception is passed on, while the finally
					// block still closes and logs.
					ch.Abort();
					throw ex;
				}
				finally
				{
					ch.Close();
					Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
					// Both log entries are tagged AnnullaCertificato, and they are written whether
					// or not the call succeeded.
					Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
				}
			}
		}
    }
