/*
 * Wraps operations of the AAGC SOAP service, one public method per operation, and every one of
 * them follows the same steps. Each call sets process-wide TLS settings and builds a
 * ConfigurationChannelFactory from the "AAGCPort" endpoint in SistConfiguration. It then attaches
 * the client and service certificates, redirects the address through Utility.GetEndpointUrl with
 * ProvinciaAsl, opens a channel and sends operator data, application data and the request. The
 * static MessageInspector.xmlRequest and xmlResponse strings are shared by all these methods and
 * logged in each finally block. Five methods fall back to DeserializeXml on the captured SOAP body
 * when the typed reply has no return payload.
 */
using PridaLix.ServiceConnector.AAGCServiceNew;
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel.Configuration;
using Utility;
namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
        /// <summary>
        /// Calls getElencoPianoTerapeutico and hands back the typed reply unchanged, so a null
        /// reply from the proxy reaches the caller as null.
        /// </summary>
        public getElencoPianoTerapeuticoDemResponse GetElencoPianoTerapeutico(getElencoPianoTerapeuticoDemRequest request)
        {
            // ServicePointManager is static, so this callback replaces any earlier one for every
            // HTTP connection in the process. It accepts a server certificate only when the
            // platform's own chain and name checks report no errors at all.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            // Assigning rather than OR-ing the flag limits every later connection in the process
            // to TLS 1.2 until something else changes it.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Both captured strings are cleared first, so the logging in the finally block and any
            // later parse of xmlResponse cannot show text left over from a previous call.
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;
            
            // The endpoint named "AAGCPort" is read from SistConfiguration instead of the
            // application config file. Disposing the factory at the end of the using block also
            // disposes every channel it created.
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                // Credentials, address and behaviors must all be set before CreateChannel opens
                // the factory, because the endpoint description is fixed once the factory is open.
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                // The configured identity is saved first because a new EndpointAddress built from
                // a bare Uri would have none. Passing it back keeps server identity checks working
                // against the rewritten URL.
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // Utility.GetEndpointUrl receives the configured URL and ProvinciaAsl, so one
                // configuration entry can serve several targets chosen at run time.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);

                // MyEndpointBehavior is attached only when Utility.IsGateDebugging() returns true,
                // so without it the channel runs with the configured behaviors alone.
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                // The channel is opened here and is not closed on its own; closing or aborting the
                // factory ends it.
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    // GetDatiOperatore and GetDatiApplicazione fill these objects through ref.
                    // They are sent as the first two arguments of every operation in this class.
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);                  
                    var response = SistClient.getElencoPianoTerapeutico(datiOperatore, datiApplicativo, request);
                    // Both branches return the value of response, so a null reply is passed
                    // through rather than turned into an error.
                    if (response != null)
                        return response;
                    return null;
                }
                catch (Exception ex)
                {
                    // Abort tears the factory and its channel down at once without a graceful
                    // close, so a faulted channel cannot block the exception from reaching the
                    // caller.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    // The finally block runs on success and on failure, so the request and
                    // response text are logged for failed calls too.
                    channelFactory.Close();
                    // MethodBase.GetCurrentMethod().Name yields this method's own name, here
                    // "GetElencoPianoTerapeutico", which labels the log entries.
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Same steps as GetElencoPianoTerapeutico, but it returns the reply of
        /// getPianoTerapeuticoDem directly with no null handling.
        /// </summary>
        public pianoTerapeuticoDemResponse GetPianoTerapeutico(getPianoTerapeuticoDem2 request)
        {
            // Again replaces the process-wide certificate callback and protocol setting, so
            // whichever method runs last decides them for all threads.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Clearing here ensures the logged request and response belong to this call only.
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;
            
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                // The identity is carried over to the rewritten address for the same reason as in
                // the methods above.
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                // Everything set on the factory before this line is what the channel uses for its
                // call.
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);
                    // The typed reply is returned as produced by the proxy, so any payload it
                    // could not bind stays missing.
                    return SistClient.getPianoTerapeuticoDem(datiOperatore, datiApplicativo, request);
                }
                catch (Exception ex)
                {
                    // On any exception the factory is aborted and the exception goes back to the
                    // caller.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    // The static strings are logged under the name "GetPianoTerapeutico".
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Takes only an id and wraps it in a pianoAssistenzialeResidenzialeRequest before calling
        /// getPianoAssistenzialeDomiciliare. When the typed reply lacks its payload, the payload is
        /// rebuilt from the captured XML.
        /// </summary>
        public AAGCServiceNew.getPianoAssistenzialeDomiciliareResponseReturn GetPianoAssistenzialeDomiciliare(string idPai)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The fallback below parses xmlResponse, so clearing it first keeps an old reply from
            // being deserialized as this one.
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;
            
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The endpoint is redirected per ProvinciaAsl exactly as in the other operations.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);

                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    // Operator and application data are filled before each call; nothing is cached
                    // between calls.
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);

                    AAGCServiceNew.pianoAssistenzialeResidenzialeRequest r = new AAGCServiceNew.pianoAssistenzialeResidenzialeRequest();
                    // idPai is copied as given; an empty or null id is sent unchanged and left for
                    // the service to judge.
                    r.idPAI = idPai;

                    AAGCServiceNew.getPianoAssistenzialeDomiciliareResponseReturn response = SistClient.getPianoAssistenzialeDomiciliare(datiOperatore, datiApplicativo, r);
                    // A reply object whose return member is null means the proxy got a message but
                    // bound no payload. Dereferencing response assumes the proxy never hands back
                    // null here.
                    if (response.@return == null)
                    {
                        // Se dati sensibili non sono disponibili, prova a leggerli dal messaggio di risposta
                        response = DeserializeXml<AAGCServiceNew.getPianoAssistenzialeDomiciliareResponseReturn>(Tools.GetSoapBody(MessageInspector.xmlResponse), "getPianoAssistenzialeDomiciliareResponse");
                    }


                    // The result is either the proxy's own reply or the object rebuilt from the
                    // SOAP body, and callers cannot tell which.
                    return response;
                }
                catch (Exception ex)
                {
                    // Exceptions from the service call and from the fallback parse both land here,
                    // so a failed parse also aborts the factory.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    // The log shows the raw XML, which helps compare it with the rebuilt reply.
                    Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Lists home-care PAI records for the given search criteria. It is the only method here
        /// that raises the per-call timeout.
        /// </summary>
        public AAGCServiceNew.getElencoPAIDomiciliareResponseReturn GetElencoPAIDomiciliare(AAGCServiceNew.getElencoPAIDomiciliareCriteriRicerca request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            MessageInspector.xmlRequest = string.Empty;
            // Cleared so the fallback parse and the log see only this call's XML.
            MessageInspector.xmlResponse = string.Empty;
            
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The same address rewrite keeps the configured identity.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);

                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                // The channel created here gets the longer timeout on the next line before any
                // operation is sent.
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                ((System.ServiceModel.IContextChannel)SistClient).OperationTimeout = new TimeSpan(0, 2, 30);
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    // Identity data is built fresh for this request, the same as in the other
                    // methods.
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);

                    // Try to get the response from the service
                    AAGCServiceNew.getElencoPAIDomiciliareResponseReturn response = SistClient.getElencoPAIDomiciliare(datiOperatore, datiApplicativo, request);



                    // As in GetPianoAssistenzialeDomiciliare, a null payload triggers a parse of
                    // the captured SOAP body with root element "getElencoPAIDomiciliareResponse".
                    if (response.@return == null)
                    {
                        // Se dati sensibili non sono disponibili, prova a leggerli dal messaggio di risposta
                        response = DeserializeXml<AAGCServiceNew.getElencoPAIDomiciliareResponseReturn>(Tools.GetSoapBody(MessageInspector.xmlResponse), "getElencoPAIDomiciliareResponse");
                    }


                    // Returns either the proxy reply or the rebuilt one.
                    return response;
                }
                catch (Exception ex)
                {
                    // Aborting also covers a timeout raised by the 150-second limit above.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    // Logged under the name "GetElencoPAIDomiciliare".
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Lists PAI records for an elencoPAIRequest, with the same payload fallback as
        /// GetElencoPAIDomiciliare but with the configured timeout.
        /// </summary>
        public AAGCServiceNew.getElencoPAIResponseReturn GetElencoPAI(AAGCServiceNew.elencoPAIRequest request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            MessageInspector.xmlRequest = string.Empty;
            // Cleared so DeserializeXml cannot pick up a reply from another operation.
            MessageInspector.xmlResponse = string.Empty;
            
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The address is rewritten per ProvinciaAsl as in the methods above.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);

                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    // Operator and application blocks are filled by the shared helpers.
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);

                    // Try to get the response from the service
                    AAGCServiceNew.getElencoPAIResponseReturn response = SistClient.getElencoPAI(datiOperatore, datiApplicativo, request);



                    // The fallback uses root element "getElencoPAIResponse", which must match the
                    // SOAP body's first element exactly.
                    if (response.@return == null)
                    {
                        // Se dati sensibili non sono disponibili, prova a leggerli dal messaggio di risposta
                        response = DeserializeXml<AAGCServiceNew.getElencoPAIResponseReturn>(Tools.GetSoapBody(MessageInspector.xmlResponse), "getElencoPAIResponse");
                    }


                    // The reply goes back either typed by the proxy or rebuilt from XML.
                    return response;
                }
                catch (Exception ex)
                {
                    channelFactory.Abort();
                    // The exception propagates after the abort.
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    // Logged under the name "GetElencoPAI".
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
        /// <summary>
        /// Builds an XmlSerializer for T whose root element is overridden to rootAttribute in a
        /// fixed namespace, then reads the whole string. XML names are case-sensitive, so
        /// rootAttribute and the namespace must match the first element exactly. A mismatch, or an
        /// empty string with no root element, makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static T DeserializeXml<T>(string xmlString, string rootAttribute)
        {
            // The XmlRootAttribute override lets T be read even when its own declared root name
            // differs from the element that appears inside the SOAP body.
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), new System.Xml.Serialization.XmlRootAttribute(rootAttribute) { Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/" });
            using (StringReader reader = new StringReader(xmlString))
            {
                // The cast succeeds because the serializer was built for typeof(T) and only
                // produces that type.
                return (T)serializer.Deserialize(reader);
            }
        }



        /// <summary>
        /// Sends setAnnullaPianoTerapeuticoDem and returns its reply unchanged.
        /// </summary>
        public PridaLix.ServiceConnector.AAGCServiceNew.annullaPianoTerapeuticoDemResponse SetAnnullaPianoTerapeutico(PridaLix.ServiceConnector.AAGCServiceNew.setAnnullaPianoTerapeuticoDem2 request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            // The process-wide protocol is set to TLS 1.2 as in every other method.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // This method does not clear MessageInspector's strings, so the finally block logs
            // whatever they hold when it runs.
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The same endpoint rewrite and identity carry-over apply.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);
                    // The reply comes back without any payload check or XML fallback.
                    return SistClient.setAnnullaPianoTerapeuticoDem(datiOperatore, datiApplicativo, request);
                }
                catch (Exception ex)
                {
                    // The factory is aborted on any failure before the rethrow.
                    channelFactory.Abort();
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    // Logged under the name "SetAnnullaPianoTerapeutico".
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }   

        /// <summary>
        /// Sends setPianoTerapeuticoDem and returns its reply unchanged, with the same shape as
        /// SetAnnullaPianoTerapeutico.
        /// </summary>
        public PridaLix.ServiceConnector.AAGCServiceNew.updatePianoTerapeuticoDemResponse SetPianoTerapeutico(PridaLix.ServiceConnector.AAGCServiceNew.setPianoTerapeuticoDem2 request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // Here too the captured strings are not cleared beforehand.
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The address is rewritten per ProvinciaAsl with the identity preserved.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);
                    // The proxy reply is returned as is.
                    return SistClient.setPianoTerapeuticoDem(datiOperatore, datiApplicativo, request);
                }
                catch (Exception ex)
                {
                    channelFactory.Abort();
                    // Exceptions are rethrown after the abort.
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    // Logged under the name "SetPianoTerapeutico".
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Sends setInsertPrestazioneAggiuntivaMedicoBase. It falls back to parsing the captured
        /// SOAP body when the reply or its payload is null.
        /// </summary>
        public PridaLix.ServiceConnector.AAGCServiceNew.setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn SetInsertPrestazioneAggiuntivaMedicoBase(PridaLix.ServiceConnector.AAGCServiceNew.insertPrestazioneAggiuntivaRequest request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Only xmlResponse is cleared, because the fallback parses it; xmlRequest keeps its
            // previous content until something writes it again.
            MessageInspector.xmlResponse = string.Empty;
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The same per-ProvinciaAsl endpoint rewrite is used.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    // Operator and application data are filled by the shared helpers.
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);
                    var response = SistClient.setInsertPrestazioneAggiuntivaMedicoBase(datiOperatore, datiApplicativo, request);
                    // The ?. operator treats a null reply the same as a null payload, so both
                    // cases go to the fallback.
                    if (response?.@return == null)
                    {
                        // Se dati sensibili non sono disponibili, prova a leggerli dal messaggio di risposta
                        response = DeserializeXml<AAGCServiceNew.setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn>(Tools.GetSoapBody(MessageInspector.xmlResponse), "SetInsertPrestazioneAggiuntivaMedicoBaseResponse");
                    }
                    // Returns the proxy reply or the object rebuilt from XML.
                    return response;
                }
                catch (Exception ex)
                {
                    channelFactory.Abort();
                    // A failed fallback parse also ends up here.
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    // Logged under the name "SetInsertPrestazioneAggiuntivaMedicoBase".
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }   

        /// <summary>
        /// Sends setAccessoDomiciliare and, when the reply or its payload is null, rebuilds it from
        /// the captured SOAP body.
        /// </summary>
        public PridaLix.ServiceConnector.AAGCServiceNew.setAccessoDomiciliareResponseReturn SetAccessoDomiciliare(PridaLix.ServiceConnector.AAGCServiceNew.accessoDomiciliareRequest request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // This method clears neither captured string before the call, so its fallback reads
            // xmlResponse as it stands after the call returns.
            using (ConfigurationChannelFactory<AAGCServiceNew.AAGC> channelFactory = new ConfigurationChannelFactory<AAGCServiceNew.AAGC>("AAGCPort", this.SistConfiguration, null))
            {
                channelFactory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                channelFactory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;
                var tmpEndpointIdentity = channelFactory.Endpoint.Address.Identity;
                // The endpoint is rewritten per ProvinciaAsl as in the other methods.
                channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(new System.Uri(Utility.GetEndpointUrl(channelFactory.Endpoint.Address.Uri.ToString(), this.ProvinciaAsl)), tmpEndpointIdentity);
                if (Utility.IsGateDebugging())
                    channelFactory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                AAGCServiceNew.AAGC SistClient = channelFactory.CreateChannel();
                try
                {
                    var datiOperatore = new AAGCServiceNew.datiOperatore();
                    GetDatiOperatore<AAGCServiceNew.datiOperatore>(ref datiOperatore);
                    var datiApplicativo = new AAGCServiceNew.datiApplicativo();
                    // Identity blocks are built fresh for this call.
                    GetDatiApplicazione<AAGCServiceNew.datiApplicativo>(ref datiApplicativo);
                    var response = SistClient.setAccessoDomiciliare(datiOperatore, datiApplicativo, request);
                    // Checking null explicitly has the same effect as response?.@return in
                    // SetInsertPrestazioneAggiuntivaMedicoBase.
                    if (response == null || response.@return == null)
                    {
                        // Se dati sensibili non sono disponibili, prova a leggerli dal messaggio di risposta
                        response = DeserializeXml<AAGCServiceNew.setAccessoDomiciliareResponseReturn>(Tools.GetSoapBody(MessageInspector.xmlResponse), "SetAccessoDomiciliareResponse");
                    }
                    // Returns either the proxy reply or the one rebuilt from XML.
                    return response;
                }
                catch (Exception ex)
                {
                    channelFactory.Abort();
                    // The exception goes to the caller after the abort.
                    throw ex;
                }
                finally
                {
                    channelFactory.Close();
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    // Logged under the name "SetAccessoDomiciliare".
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);
                }
            }
        }
    }
}
