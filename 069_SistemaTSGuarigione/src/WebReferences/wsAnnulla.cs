// Client proxy of the Sistema TS "cancellazioneCertificatoGuarigione" SOAP service, written from the calls in
// SistemaTS_Guarigione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo). Only the called members.
using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Guarigione.wsAnnulla
{
    [WebServiceBinding(Name = "cancellazioneCertificatoGuarigioneSoapBinding", Namespace = "http://cancellazionecertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class cancellazioneCertificatoGuarigione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public cancellazioneCertificatoGuarigione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://cancellazionecertificatoguarigione.sanita.finanze.it/cancellazioneCertificatoGuarigione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CancellazioneCertificatoGuarigioneRicevuta", Namespace = "http://cancellazionecertificatoguarigione.xsd.sanita.finanze.it")]
        public CancellazioneCertificatoGuarigioneRicevuta CallcancellazioneCertificatoGuarigione([XmlElement("CancellazioneCertificatoGuarigioneRichiesta", Namespace = "http://cancellazionecertificatoguarigione.xsd.sanita.finanze.it")] CancellazioneCertificatoGuarigioneRichiesta richiesta)
        {
            return (CancellazioneCertificatoGuarigioneRicevuta)Invoke("CallcancellazioneCertificatoGuarigione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodaticancellazionecertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class CancellazioneCertificatoGuarigioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string protocolloTransazione { get; set; }
        public string cfAssistito { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodaticancellazionecertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class CancellazioneCertificatoGuarigioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloTransazione { get; set; }
    }
}
