// Client of the Tuscany e-prescription service (send and cancel, SSN and "ricetta bianca"), as
// DEMAT_TOSCANA uses it: HL7v3 messages in, the MCCI_IN000002UV01 acknowledgement back. Written from
// the calls: the bearer token (AccessToken) goes in the Authorization header, the reply's HTTP
// headers are kept in Headers; the SOAP trace is captured by TraceExtension (001).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
    [WebServiceBinding(Name = "GestionePrescriptionSoap", Namespace = "urn:hl7-org:v3")]
    public class GestionePrescription_Service : SoapHttpClientProtocol
    {
        public string AccessToken { get; set; }

        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(AccessToken))
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + AccessToken;
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            foreach (string key in response.Headers.AllKeys)
                Headers[key] = response.Headers[key];
            return response;
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod("GestioneInvioPrescrizione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("MCCI_IN000002UV01", Namespace = "urn:hl7-org:v3")]
        public MCCI_IN000002UV01 GestioneInvioPrescrizione([XmlElement("RCMR_IN000002UV02", Namespace = "urn:hl7-org:v3")] RCMR_IN000002UV02 RCMR_IN000002UV02)
        {
            return (MCCI_IN000002UV01)Invoke("GestioneInvioPrescrizione", new object[] { RCMR_IN000002UV02 })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod("GestioneInvioPrescrizioneRicettaBianca", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("MCCI_IN000002UV01", Namespace = "urn:hl7-org:v3")]
        public MCCI_IN000002UV01 GestioneInvioPrescrizioneRicettaBianca([XmlElement("RCMR_IN000002UV02", Namespace = "urn:hl7-org:v3")] RCMR_IN000002UV02 RCMR_IN000002UV02)
        {
            return (MCCI_IN000002UV01)Invoke("GestioneInvioPrescrizioneRicettaBianca", new object[] { RCMR_IN000002UV02 })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod("GestioneAnnullamentoPrescrizione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("MCCI_IN000002UV01", Namespace = "urn:hl7-org:v3")]
        public MCCI_IN000002UV01 GestioneAnnullamentoPrescrizione([XmlElement("RCMR_IN000023UV02", Namespace = "urn:hl7-org:v3")] RCMR_IN000023UV02 RCMR_IN000023UV02)
        {
            return (MCCI_IN000002UV01)Invoke("GestioneAnnullamentoPrescrizione", new object[] { RCMR_IN000023UV02 })[0];
        }
    }

    public class GestioneInvioPrescrizioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GestioneInvioPrescrizioneCompletedEventArgs(Exception e, bool cancelled, object userState) : base(e, cancelled, userState) { }
    }

    public class GestioneInvioPrescrizioneRicettaBiancaCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GestioneInvioPrescrizioneRicettaBiancaCompletedEventArgs(Exception e, bool cancelled, object userState) : base(e, cancelled, userState) { }
    }

    public class GestioneAnnullamentoPrescrizioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GestioneAnnullamentoPrescrizioneCompletedEventArgs(Exception e, bool cancelled, object userState) : base(e, cancelled, userState) { }
    }

    public class GestioneAnnullamentoPrescrizioneRicettaBiancaCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GestioneAnnullamentoPrescrizioneRicettaBiancaCompletedEventArgs(Exception e, bool cancelled, object userState) : base(e, cancelled, userState) { }
    }
}
