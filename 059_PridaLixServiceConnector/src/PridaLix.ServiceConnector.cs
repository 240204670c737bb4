/*
 * Four methods call remote SOAP services over WCF, and all of them follow the same sequence. Each
 * forces TLS 1.2, builds a ConfigurationChannelFactory from a named endpoint in SistConfiguration,
 * attaches the client and service certificates, rewrites the endpoint URI through
 * Utility.GetEndpointUrl with ProvinciaAsl, then creates a channel and invokes one operation.
 * Three of them fill operator and application data through GetDatiOperatore and
 * GetDatiApplicazione before the call. MessageInspector's static xmlRequest and xmlResponse are
 * shared between calls, and Logger writes them out in every finally block.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Microsoft.CSharp.RuntimeBinder;
using PridaLix.ServiceConnector.AAGCServiceNew;

namespace PridaLix.ServiceConnector;

public partial class ServiceConnector
{
    /// <summary>
    ///     Chiamata al servizio di CVP per la registrazione della prescrizione terapeutica.
    /// </summary>
    /// <exception cref="Exception"></exception>
    public CVPServiceDemat.registraPrescrizioneResponse SetRegistraPrescrizione(dynamic request)
    {
        //Bypassa la verifica della validità del certificato del server solo se si usa Gate per fare il debugging
        if (Utility.IsGateDebugging())
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => true;
        // SecurityProtocol is a static setting, so assigning Tls12 here applies to every later
        // connection made through ServicePointManager in the process, not only to this call.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        // "CVPPort" selects an endpoint configuration by name inside SistConfiguration, and the
        // using block disposes the factory after the finally block has run.
        using (var factory = new ConfigurationChannelFactory<CVPServiceDemat.CVP>("CVPPort", SistConfiguration, null))
        {
            try
            {
                // The inspector fields are static and shared, so they are emptied first; otherwise
                // the finally block could log XML left over from an earlier operation.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;
                factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
                factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

                // EndpointAddress cannot be edited in place, so the configured identity is read
                // first and passed to the new address; only the URI changes, according to
                // ProvinciaAsl.
                var identity = factory.Endpoint.Address.Identity;
                factory.Endpoint.Address = new EndpointAddress(
                    new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);

                // CreateChannel opens the factory, so the debugging behavior has to be added
                // before that call for it to take effect.
                if (Utility.IsGateDebugging())
                    factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

                var client = factory.CreateChannel();

                CVPServiceDemat.datiOperatore datiOperatore = new();
                // Both objects are created empty and filled in place through ref, then passed as
                // the first two arguments of the operation.
                GetDatiOperatore(ref datiOperatore);
                CVPServiceDemat.datiApplicativo datiApplicativo = new();
                GetDatiApplicazione(ref datiApplicativo);

                // request is dynamic, so prescrizione, oscurato and idPCP are bound at run time; a
                // missing member or a null request raises a RuntimeBinderException, which the
                // catch below handles like any other failure.
                return client.setRegistraPrescrizione(
                    datiOperatore,
                    datiApplicativo,
                    request.prescrizione.Value,
                    request.oscurato.Value,
                    request.idPCP.Value
                );
            }
            catch (Exception ex)
            {
                // On failure the factory is aborted rather than closed gracefully, and the
                // exception is thrown on to the caller.
                factory.Abort();
                throw ex;
            }
            finally
            {
                // The finally block runs on success and on failure, so the captured XML is always
                // logged under the method's own name, here "SetRegistraPrescrizione".
                factory.Close();
                Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }

    /// <summary>
    /// Cancellation follows the same sequence as registration, reading identificativoPrescrizione
    /// and versione from the dynamic request; here the setup steps sit outside the try, so an
    /// exception during them skips Abort and the logging.
    /// </summary>
    public CVPServiceDemat.annullaPrescrizioneResponse SetAnnullaPrescrizione(dynamic request)
    {
        //Bypassa la verifica della validità del certificato del server solo se si usa Gate per fare il debugging
        if (Utility.IsGateDebugging())
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        using (var factory =
               new ConfigurationChannelFactory<CVPServiceDemat.CVP>("CVPPort", SistConfiguration, null))
        {
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;
            factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
            factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

            var identity = factory.Endpoint.Address.Identity;
            factory.Endpoint.Address = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);

            if (Utility.IsGateDebugging())
                factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

            var client = factory.CreateChannel();

            CVPServiceDemat.datiOperatore datiOperatore = new();
            GetDatiOperatore(ref datiOperatore);
            CVPServiceDemat.datiApplicativo datiApplicativo = new();
            GetDatiApplicazione(ref datiApplicativo);

            // xmlResponse is emptied again right before the call, so the logged response belongs
            // to this operation.
            MessageInspector.xmlResponse = string.Empty;

            try
            {
                return client.setAnnullaPrescrizione(
                    datiOperatore,
                    datiApplicativo,
                    request.identificativoPrescrizione.Value,
                    request.versione.Value
                );
            }
            catch (Exception ex)
            {
                factory.Abort();
                throw ex;
            }
            finally
            {
                factory.Close();
                Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }

    /// <summary>
    /// The typed request is sent to the "CVPNSSNPort" endpoint unchanged; no operator or
    /// application data is filled in here.
    /// </summary>
    public CVPServiceDematNSSN.setAnnullaPrescrizioneNSSNResponse SetAnnullaPrescrizioneNSSN(
        CVPServiceDematNSSN.setAnnullaPrescrizioneNSSNRequest request)
    {
        //Bypassa la verifica della validità del certificato del server solo se si usa Gate per fare il debugging
        if (Utility.IsGateDebugging())
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        using (var factory =
               new ConfigurationChannelFactory<CVPServiceDematNSSN.CVPNSSN>("CVPNSSNPort", SistConfiguration, null))
        {
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;
            factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
            factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

            var identity = factory.Endpoint.Address.Identity;
            factory.Endpoint.Address = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);

            if (Utility.IsGateDebugging())
                factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

            var client = factory.CreateChannel();

            MessageInspector.xmlResponse = string.Empty;

            try
            {
                // Any failure of this call reaches the catch, which aborts the factory before
                // rethrowing; the finally block still logs both XML strings.
                return client.setAnnullaPrescrizioneNSSN(request);
            }
            catch (Exception ex)
            {
                factory.Abort();
                throw ex;
            }
            finally
            {
                factory.Close();
                Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }

    /// <summary>
    ///     Chiama il servizio di AAGC per la restituzione della lista di assistiti per un medico.
    /// </summary>
    /// <param name="dataRif"></param>
    /// <exception cref="FaultException"></exception>
    public listaAssistitiMedicoResponse GetListaAssistitiMedico(string dataRif)
    {
        //Bypassa la verifica della validità del certificato del server solo se si usa Gate per fare il debugging
        if (Utility.IsGateDebugging())
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, i) => true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        using (var factory =
               new ConfigurationChannelFactory<AAGC>("AAGCPort", SistConfiguration, null))
        {
            // Unlike the CVP methods, this one does not empty the MessageInspector fields before
            // the call.
            factory.Credentials.ClientCertificate.Certificate = CertificatoDiAutenticazione;
            factory.Credentials.ServiceCertificate.DefaultCertificate = CertificatoDiServizio;

            var identity = factory.Endpoint.Address.Identity;
            factory.Endpoint.Address = new EndpointAddress(
                new Uri(Utility.GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), ProvinciaAsl)), identity);

            if (Utility.IsGateDebugging())
                factory.Endpoint.Behaviors.Add(new MyEndpointBehavior());

            var client = factory.CreateChannel();

            try
            {
                datiOperatore datiOperatore = new();
                GetDatiOperatore(ref datiOperatore);
                datiApplicativo datiApplicativo = new();
                GetDatiApplicazione(ref datiApplicativo);

                // CodiceRegionaleMedico comes from the instance's state and identifies the doctor,
                // while dataRif is passed through as the caller's string.
                return client.getListaAssistitiMedico(
                    datiOperatore,
                    datiApplicativo,
                    CodiceRegionaleMedico,
                    dataRif
                );
            }
            catch (Exception ex)
            {
                // A FaultException wrapped as the inner exception is thrown in place of its
                // wrapper, so a CommunicationException that wraps a fault reaches the caller as
                // the FaultException itself. Any other inner exception is thrown as it is, and
                // with no inner exception the original is rethrown.
                factory.Abort();

                if (ex.InnerException is FaultException) throw ex.InnerException as FaultException;
                factory.Abort();
                if (ex.InnerException != null) throw ex.InnerException;
                throw;
            }
            finally
            {
                // On the failure path Close also runs after Abort, before the request and response
                // XML are logged under "GetListaAssistitiMedico".
                factory.Close();
                Logger.LogRequest(MessageInspector.xmlRequest, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Logger.LogResponse(MessageInspector.xmlResponse, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
