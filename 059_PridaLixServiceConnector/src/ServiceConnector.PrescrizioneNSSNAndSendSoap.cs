/*
 * Calls two remote SOAP services over TLS 1.2 with the authentication certificate and logs the
 * exchanged XML. getPrescrizioneIdentificataNSSN builds a WCF channel from the configured endpoint
 * "CVPNSSNPort", points its address at the URL chosen for ProvinciaAsl, fills operator and
 * application data, and sends the patient fiscal code and nrbe taken from a dynamic request.
 * SendSoap wraps a caller-supplied body in a SOAP 1.1 envelope, passes it to
 * AddSamlToMessageAndSign, posts it with HttpWebRequest, and returns the response Body or throws a
 * SoapException built from a Fault. Both methods log request and response text in a finally block,
 * so logging happens on success and on failure.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Reflection;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.Xml;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// Contiene i web services che permettono la connessione a vari servizi esposti dalla rete SSC
    /// </summary>
    public partial class ServiceConnector
    {

        #region Prescrizioni dematerializzate

        /// <summary>
        /// Returns the typed service response; the dynamic request must expose
        /// codiceFiscaleAssistito and nrbe members with a Value property.
        /// </summary>
        public CVPServiceDematNSSN.getPrescrizioneIdentificataNSSNResponse getPrescrizioneIdentificataNSSN(dynamic request)
        {
            // These ServicePointManager settings are process-wide, so they also govern every other
            // connection made afterwards; the callback accepts a server certificate only when no
            // SSL policy error is reported.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (var factory = new ConfigurationChannelFactory<CVPServiceDematNSSN.CVPNSSN>("CVPNSSNPort", SistConfiguration, null))
            {
                
                ////setto i certificati di autenticazione e di servizio
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                // Cleared before the call so the logs in the finally block show only what this
                // call writes into these fields.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;

                //aggiorno l'endpoint
                var identity = factory.Endpoint.Address.Identity;
                // The identity is read before the address is replaced and passed back in, so the
                // configured endpoint identity is kept while the URL is rebuilt from the
                // configured URI and ProvinciaAsl.
                factory.Endpoint.Address = new EndpointAddress(new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);

                // The extra endpoint behavior is attached only when gate debugging is on, before
                // the channel is created.
                if (Utility.IsGateDebugging())
                {
                    // ADD BEHAVIOR TO ENDPOINT
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());
                }
                // The 10-second operation timeout below applies to this channel only.
                var channel = factory.CreateChannel();

                ((IContextChannel)channel).OperationTimeout = new TimeSpan(0, 0, 10);

                var datiOperatore = new CVPServiceDematNSSN.datiOperatore();
                // The generic helpers fill the newly created objects through ref.
                this.GetDatiOperatore<CVPServiceDematNSSN.datiOperatore>(ref datiOperatore);

                var datiAppServizi = new CVPServiceDematNSSN.datiApplicativo();
                this.GetDatiApplicazione<CVPServiceDematNSSN.datiApplicativo>(ref datiAppServizi);

                try
                {
                    // The last two request-body arguments are passed as empty strings.
                    return channel.getPrescrizioneIdentificataNSSN(new CVPServiceDematNSSN.getPrescrizioneIdentificataNSSNRequest(new CVPServiceDematNSSN.getPrescrizioneIdentificataNSSNRequestBody(datiOperatore, datiAppServizi, (string)request.codiceFiscaleAssistito.Value, (string)request.nrbe.Value, "", "")));
                }
                catch (Exception ex)
                {
                    // On failure the factory is aborted before the exception leaves the method.
                    factory.Abort();
                    throw ex;
                }
                finally
                {
                    factory.Close();
                    //aggiorno lo storico
                    Logger.LogRequest(MessageInspector.xmlRequest, MethodBase.GetCurrentMethod().Name);
                    Logger.LogResponse(MessageInspector.xmlResponse, MethodBase.GetCurrentMethod().Name);

                }
            }
        }

   

        #endregion

        #region FSE

		/// <summary>
		/// Returns the inner XML of the response SOAP Body; the request must expose xmlBody,
		/// assertionAttributes, serviceName and endpoint.
		/// </summary>
		public string SendSoap(dynamic request)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Start empty so the finally block has something to log even if the failure occurs
            // before the request is built or the response is read.
            string fileRisposta = string.Empty;
            string fileRichiesta = string.Empty;

            try
            {
                var s = new StringBuilder();
                // The caller's XML is inserted verbatim inside Body; the header is left empty
                // here.
                s.AppendLine("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">");
                s.AppendLine("\t<s:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">");
                s.AppendLine("\t</s:Header>");
                s.AppendLine("\t<s:Body xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\">");
                s.AppendLine(request.xmlBody.Value);
                s.AppendLine("\t</s:Body>");
                s.AppendLine("</s:Envelope>");

                // A JSON round trip turns the dynamic assertionAttributes into a typed
                // AssertionAttributes object.
                AssertionAttributes assertionAttributes = Utility.DeserializeObjectFromJson<AssertionAttributes>(Utility.SerializeObjectToJson(request.assertionAttributes));


                //costruisco la richista con il SAML
                fileRichiesta = AddSamlToMessageAndSign(s.ToString(), assertionAttributes, request.serviceName.Value);

                // creating web object
                var req = (HttpWebRequest)System.Net.WebRequest.Create(request.endpoint.Value);
                req.Method = "POST";
                req.ContentType = "text/xml";
                // Timeout is in milliseconds: 30000 is 30 seconds.
                req.Timeout = 30000;
                // The authentication certificate is offered for mutual TLS.
                req.ClientCertificates.Add(CertificatoDiAutenticazione);

                // Disposing the writer closes the request stream, which completes the body before
                // GetResponse is called.
                using (var swriter = new StreamWriter(req.GetRequestStream()))
                {
                    swriter.Write(fileRichiesta);
                }

                // reading response string
                HttpWebResponse oHttpResponse;
                try
                {
                    oHttpResponse = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException wex) when (wex.Response != null && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.InternalServerError)
                {
                    // SOAP 1.1 services return faults with HTTP 500, so that response is read and
                    // parsed instead of propagating; other HTTP errors still throw.
                    oHttpResponse = (HttpWebResponse)wex.Response;
                }
                using (oHttpResponse)
                {
                    using (var sr = new StreamReader(oHttpResponse.GetResponseStream()))
                    {
                        fileRisposta = sr.ReadToEnd();
                    }
                }

                var document = new XmlDocument();
                // LoadXml throws if the response is not well-formed XML.
                document.LoadXml(fileRisposta);

                var nsMgr = new XmlNamespaceManager(document.NameTable);
                nsMgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

                // The "soap" prefix is mapped to the SOAP 1.1 envelope namespace, so SOAP 1.2
                // faults would not match this path.
                var faultNode = document.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault", nsMgr);

                if (faultNode != null)
                {
                    try
                    {
                        // Fault children are looked up unqualified; a missing one yields null, and
                        // detail is reduced to its first child node.
                        string faultcode = faultNode.SelectSingleNode("faultcode", nsMgr)?.InnerText;
                        string faultstring = faultNode.SelectSingleNode("faultstring", nsMgr)?.InnerText;
                        string faultactor = faultNode.SelectSingleNode("faultactor", nsMgr)?.InnerText;
                        XmlNode detail = faultNode.SelectSingleNode("detail", nsMgr)?.ChildNodes[0];

                        throw new System.Web.Services.Protocols.SoapException(faultstring, new XmlQualifiedName(faultcode), faultactor, detail);
                    }
                    catch (System.Web.Services.Protocols.SoapException soapEx)
                    {
                        throw soapEx;
                    }
                }

                // Yields null when the response has no SOAP 1.1 Body.
                return document.SelectSingleNode("//soap:Envelope/soap:Body", nsMgr)?.InnerXml;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //aggiorno lo storico
                Logger.LogRequest(fileRichiesta, "FSE");
                // Both strings are logged under the "FSE" label whether the call succeeded or
                // failed.
                Logger.LogResponse(fileRisposta, "FSE");


            }
        }

        #endregion

    }
}
